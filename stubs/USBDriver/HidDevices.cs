// Stand-in for the USBDriver HID library (stubs/): finds HID interfaces through HidSharp.
using System.Collections.Generic;
using System.Linq;
using HidSharp;

namespace USBDriver
{
    public static class HidDevices
    {
        /// <summary>
        /// The attached HID interfaces of the vendor whose product id is listed.
        /// </summary>
        public static IEnumerable<HidDevice> Enumerate(int vendorId, int[] productIds)
        {
            return DeviceList.Local.GetHidDevices(vendorId)
                .Where(device => productIds.Contains(device.ProductID))
                .Select(device => new HidDevice(device));
        }
    }
}
