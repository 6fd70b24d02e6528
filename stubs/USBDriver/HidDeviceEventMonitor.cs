// Stand-in for the USBDriver HID library (stubs/): reports monitored interfaces that leave the system.
using System;
using System.Collections.Generic;
using System.Linq;
using HidSharp;

namespace USBDriver
{
    public class HidDeviceEventMonitor
    {
        private readonly List<HidDevice> monitored = new List<HidDevice>();

        /// <summary>
        /// Raised, on HidSharp's thread, for each monitored device that is no longer attached.
        /// </summary>
        public event EventHandler<HidDevice> DeviceRemoved;

        public HidDeviceEventMonitor()
        {
            DeviceList.Local.Changed += DeviceListChanged;
        }

        public void AddMontorDevice(HidDevice hidDevice)
        {
            lock (monitored)
            {
                monitored.Add(hidDevice);
            }
        }

        private void DeviceListChanged(object sender, DeviceListChangedEventArgs e)
        {
            List<HidDevice> removed;
            lock (monitored)
            {
                HashSet<string> attached = new HashSet<string>(DeviceList.Local.GetHidDevices().Select(device => device.DevicePath));
                removed = monitored.Where(hidDevice => !attached.Contains(hidDevice.device.DevicePath)).ToList();
                monitored.RemoveAll(removed.Contains);
            }
            foreach (HidDevice hidDevice in removed)
            {
                DeviceRemoved?.Invoke(this, hidDevice);
            }
        }
    }
}
