// Stand-in for the USBDriver HID library (stubs/): one HID interface, opened and read through HidSharp.
using System;
using System.Linq;
using System.Threading;
using HidSharp;

namespace USBDriver
{
    public class HidDeviceCapabilities
    {
        public int Usage;
    }

    public class HidDevice
    {
        public enum DeviceMode { NonOverlapped }

        internal readonly HidSharp.HidDevice device;
        private HidStream stream;

        /// <summary>
        /// Raised on the reader thread with the bytes of each input report, report id first.
        /// </summary>
        public event EventHandler<byte[]> DataReceived;

        public HidDeviceCapabilities Capabilities { get; private set; }

        internal HidDevice(HidSharp.HidDevice device)
        {
            this.device = device;
            // The usage of the interface's top-level collection, without its usage page.
            uint usage = device.GetReportDescriptor().DeviceItems.SelectMany(item => item.Usages.GetAllValues()).FirstOrDefault();
            Capabilities = new HidDeviceCapabilities { Usage = (int)(usage & 0xFFFF) };
        }

        public void OpenDevice(DeviceMode readMode, DeviceMode writeMode)
        {
            stream = device.Open();
            stream.ReadTimeout = Timeout.Infinite;
        }

        public void StarReadDataThread()
        {
            Thread reader = new Thread(() =>
            {
                byte[] report = new byte[device.GetMaxInputReportLength()];
                try
                {
                    while (true)
                    {
                        int count = stream.Read(report, 0, report.Length);
                        DataReceived?.Invoke(this, report.Take(count).ToArray());
                    }
                }
                catch (Exception)
                {
                    // The stream closes when the device leaves the system; the reader ends with it.
                }
            });
            reader.IsBackground = true;
            reader.Start();
        }

        /// <summary>
        /// Writes one output report; data starts with the report id and is padded to the report length.
        /// </summary>
        public void WriteData(byte[] data)
        {
            byte[] report = new byte[Math.Max(device.GetMaxOutputReportLength(), data.Length)];
            Array.Copy(data, report, data.Length);
            stream.Write(report);
        }
    }
}
