/*
 * Finds the two HID interfaces of the control device by vendor and product ID and opens them for
 * reading. SearchDevices only picks them out by their usage value. OpenDevices calls it, then
 * opens both, starts their read threads and registers them with the shared event monitor, and sets
 * isDeviceExist to match the outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using USBDriver;

namespace CommonModule
{
    public class Equipment//设备
    {
        public  bool isDeviceExist = false;

        public HidDevice hidDevice1;
        public HidDevice hidDevice2;

        public HidDeviceEventMonitor hidDeviceEventMonitor = new HidDeviceEventMonitor();

        public bool IsSend = false;
        public int SendCount = 0;
        public Queue<byte[]> CommandBuffers = new Queue<byte[]>();
        public byte[] currentCommand = null;

        /// <summary>
        /// A device whose usage is neither 1 nor 2 is ignored, and if two devices report the same
        /// usage the later one in the enumeration wins. The result is true only when both usages
        /// were found.
        /// </summary>
        public bool SearchDevices()
        {
            hidDevice1 = null;
            hidDevice2 = null;
            int vendorId = 1155;
            int[] productIds = new int[] { 22352 };
            IEnumerable<HidDevice> hidDevices = HidDevices.Enumerate(vendorId, productIds);
            if (hidDevices.Count() != 0)
            {
                foreach (HidDevice hidDevice in hidDevices)
                {
                    if (hidDevice.Capabilities.Usage == 1)
                    {
                        hidDevice1 = hidDevice;
                    }
                    else if (hidDevice.Capabilities.Usage == 2)
                    {
                        hidDevice2 = hidDevice;
                    }
                }

            }

            // Both fields are reset above, so a device found on an earlier call but unplugged
            // since is not kept.
            if ((hidDevice1 == null) || (hidDevice2 == null))
            {
                return false;
            }

            return true;
        }

        public bool OpenDevices()
        {
            // On failure, the fields SearchDevices left may hold one device, which is neither
            // opened nor monitored.
            if (!SearchDevices())
            {
                this.isDeviceExist = false;
                return false;
            }

            hidDevice1.OpenDevice(HidDevice.DeviceMode.NonOverlapped, HidDevice.DeviceMode.NonOverlapped);
            hidDevice2.OpenDevice(HidDevice.DeviceMode.NonOverlapped, HidDevice.DeviceMode.NonOverlapped);

            hidDevice1.StarReadDataThread();
            hidDevice2.StarReadDataThread();

            hidDeviceEventMonitor.AddMontorDevice(hidDevice1);
            hidDeviceEventMonitor.AddMontorDevice(hidDevice2);

            this.isDeviceExist = true;
            return true;
        }


        
    }
}
