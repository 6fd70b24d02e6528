using System.ComponentModel;

namespace Pages
{
    /// <summary>
    /// Raises PropertyChanged for the values Page6's text boxes show.
    /// </summary>
    public class NotifyingSet : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void Set<T>(ref T field, T value, string propertyName)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// The meeting setting parameter and the unit whose mic is opened or closed.
    /// </summary>
    public class CurrentMeetSet : NotifyingSet
    {
        private int setParameter;
        private byte unitOpenIndex;

        public int SetParameter { get { return setParameter; } set { Set(ref setParameter, value, "SetParameter"); } }
        public byte UnitOpenIndex { get { return unitOpenIndex; } set { Set(ref unitOpenIndex, value, "UnitOpenIndex"); } }
    }

    /// <summary>
    /// The camera frame's values: model index, address, preset, turn or zoom rate and unit.
    /// </summary>
    public class CurrentCameraSet : NotifyingSet
    {
        private byte cameraIndex;
        private byte address;
        private byte preset;
        private byte turnRate;
        private byte unit;

        public byte CameraIndex { get { return cameraIndex; } set { Set(ref cameraIndex, value, "CameraIndex"); } }
        public byte Address { get { return address; } set { Set(ref address, value, "Address"); } }
        public byte Preset { get { return preset; } set { Set(ref preset, value, "Preset"); } }
        public byte TurnRate { get { return turnRate; } set { Set(ref turnRate, value, "TurnRate"); } }
        public byte Unit { get { return unit; } set { Set(ref unit, value, "Unit"); } }
    }
}
