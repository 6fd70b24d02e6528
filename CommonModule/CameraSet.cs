/*
 * Describes the control limits of each supported camera model and the host's current settings,
 * both as change-notifying objects for binding. CameraTrack holds a fixed table of five CameraSet
 * entries that CameraArrayInit fills, with each entry's Index equal to its slot. HostConfig keeps
 * per-channel unit numbers, meeting mode and speaking settings, and raises PropertyChanged on
 * every assignment so bound views refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace CommonModule
{
    /// <summary>
    /// Holds one camera model's inclusive min/max byte ranges for pan, tilt, zoom and focus rates,
    /// preset numbers and addresses, plus its baud rate codes. The properties are auto-implemented,
    /// so changing one raises no PropertyChanged.
    /// </summary>
    public class CameraSet : INotifyPropertyChanged
    {
        //定义属性更改通知事件
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string info)//定义一个通知客户端，某个属性已更改的事件。 
        {
            // Copying the delegate to a local first means a subscriber removed on another thread
            // between the null check and the call cannot leave a null to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(info));
            }
        }



        public string Name { get; set; }
        public byte Index { get; set; }

        public byte MinPanRate { get; set; }
        public byte MaxPanRate { get; set; }
        public byte MinTiltRate { get; set; }
        public byte MaxTiltRate { get; set; }
        public byte MinZoomRate { get; set; }
        public byte MaxZoomRate { get; set; }
        public byte MinFocusRate { get; set; }
        public byte MaxFocusRate { get; set; }
        public byte MinPreset { get; set; }
        public byte MaxPreset { get; set; }
                
        public byte MinAddress { get; set; }
        public byte MaxAddress { get; set; }
        public byte DefaultBaudrate { get; set; }
        public byte CurrentBaudrate { get; set; }

        /// <summary>
        /// All sixteen values are bytes taken by position, so swapping two arguments still
        /// compiles. Pass min then max for pan, tilt, zoom, focus, preset and address, then the
        /// default and current baud code.
        /// </summary>
        public CameraSet(string  name, byte index, byte minPanRate, byte maxPanRate, byte minTiltRate, byte maxTiltRate, byte minZoomRate, byte maxZoomRate, byte minFocusRate, byte maxFocusRate, byte minPreset, byte maxPreset, byte minAddress, byte maxAddress, byte defaultBaudrate, byte currentBaudrate)
        {
            this.Name = name;
            this.Index = index;
            this.MinPanRate = minPanRate;
            this.MaxPanRate = maxPanRate;
            this.MinTiltRate = minTiltRate;
            this.MaxTiltRate = maxTiltRate;
            this.MinZoomRate = minZoomRate;
            this.MaxZoomRate = maxZoomRate;
            this.MinFocusRate = minFocusRate;
            this.MaxFocusRate = maxFocusRate;
            this.MinPreset = minPreset;
            this.MaxPreset = maxPreset;
            this.MinAddress = minAddress;
            this.MaxAddress = maxAddress;
            this.DefaultBaudrate = defaultBaudrate;
            this.CurrentBaudrate = currentBaudrate;

        }
    }

    public static class CameraTrack
    {
        /// <summary>
        /// Slots stay null until CameraArrayInit runs, so an entry read earlier gives null.
        /// </summary>
        public  static CameraSet[] CameraSetArray = new CameraSet[5];   

        /// <summary>
        /// Each call replaces all five entries with new objects, so code holding an earlier
        /// CameraSet keeps the old one. Example: entry 2 gives pan and tilt 1 to 63, zoom and focus
        /// 1 to 3, presets 1 to 128, addresses 1 to 32, and baud code 1 for both default and
        /// current.
        /// </summary>
        public static void CameraArrayInit()
        {
            CameraSetArray[0] = new CameraSet("EVI-D70", 0, 1, 23, 1, 23, 1, 7, 1, 7, 0, 0, 1, 7, 3, 3);
            CameraSetArray[1] = new CameraSet("Yaan", 1, 1, 255, 1, 255, 1, 255, 1, 255, 1, 128, 1, 255, 2, 2);
            CameraSetArray[2] = new CameraSet("Pelco-D", 2, 1, 63, 1, 63, 1, 3, 1, 3, 1, 128, 1, 32, 1, 1);
            CameraSetArray[3] = new CameraSet("Pelco-P", 3, 1, 63, 1, 63, 1, 3, 1, 3, 1, 255, 1, 32, 2, 2);
            CameraSetArray[4] = new CameraSet("BRC-Z330", 4, 1, 24, 1, 24, 1, 7, 1, 7, 0, 0, 1, 7, 3, 3);
        }
    }

    /// <summary>
    /// Every setter stores the value and raises PropertyChanged with the property name, even when
    /// the new value equals the old one, so listeners can be notified without a real change.
    /// </summary>
    public class HostConfig : INotifyPropertyChanged
    {
             //定义属性更改通知事件
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string info)//定义一个通知客户端，某个属性已更改的事件。 
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(info));
            }
        }

        private byte channel_1_Unit;
        public byte Channel_1_Unit
        {
            get
            {
                return this.channel_1_Unit;
            }

            set
            {
                this.channel_1_Unit = value;
                this.OnPropertyChanged("Channel_1_Unit");
            }
        }

        private byte channel_2_Unit;
        public byte Channel_2_Unit
        {
            get
            {
                return this.channel_2_Unit;
            }

            set
            {
                this.channel_2_Unit = value;
                this.OnPropertyChanged("Channel_2_Unit");
            }
        }

        private byte channel_3_Unit;
        public byte Channel_3_Unit
        {
            get
            {
                return this.channel_3_Unit;
            }

            set
            {
                this.channel_3_Unit = value;
                this.OnPropertyChanged("Channel_3_Unit");
            }
        }

        private byte channel_4_Unit;
        public byte Channel_4_Unit
        {
            get
            {
                return this.channel_4_Unit;
            }

            set
            {
                this.channel_4_Unit = value;
                this.OnPropertyChanged("Channel_4_Unit");
            }
        }

        private byte meetMode;
        public byte MeetMode
        {
            get
            {
                return this.meetMode;
            }

            set
            {
                this.meetMode = value;
                this.OnPropertyChanged("MeetMode");
            }
        }

        private byte speakNumber;
        public byte SpeakNumber
        {
            get
            {
                return this.speakNumber;
            }

            set
            {
                this.speakNumber = value;
                this.OnPropertyChanged("SpeakNumber");
            }
        }

        private byte cameraMode;
        public byte CameraMode
        {
            get
            {
                return this.cameraMode;
            }

            set
            {
                this.cameraMode = value;
                this.OnPropertyChanged("CameraMode");
            }
        }

        private byte capacity;
        public byte Capacity
        {
            get
            {
                return this.capacity;
            }

            set
            {
                this.capacity = value;
                this.OnPropertyChanged("Capacity");
            }
        }


        private byte volume;
        public byte Volume
        {
            get
            {
                return this.volume;
            }

            set
            {
                this.volume = value;
                this.OnPropertyChanged("Volume");
            }
        }

        /// <summary>
        /// Unlike the byte settings, speaking time is an int, so it is not limited to 0 to 255.
        /// </summary>
        private int speakTime;
        public int SpeakTime
        {
            get
            {
                return this.speakTime;
            }

            set
            {
                this.speakTime = value;
                this.OnPropertyChanged("SpeakTime");
            }
        }

    }
}
