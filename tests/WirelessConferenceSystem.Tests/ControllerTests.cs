/*
 * Tests the MD5 helper used for login passwords and the way Equipment.OpenDevices fails; the tests
 * expect that no controller is attached while they run.
 */
using System.Runtime.Serialization;
using CommonModule;
using USBDriver;
using Xunit;

namespace WirelessConferenceSystem.Tests
{
    public class ControllerTests
    {
        [Fact]
        public void LoginPasswordsAreComparedAsLowercaseMd5Hex()
        {
            Assert.Equal("21232f297a57a5a743894a0e4a801fc3", CommonHelper.GetMD5("admin"));
        }

        [Fact]
        public void WithNoControllerAttachedOpenDevicesFails()
        {
            Equipment equipment = new Equipment();

            Assert.False(equipment.OpenDevices());
            Assert.False(equipment.isDeviceExist);
        }

        [Fact]
        public void AControllerFoundEarlierButUnpluggedSinceIsNotOpened()
        {
            Equipment equipment = new Equipment();
            // These HidDevice objects skip their constructor and wrap no real interface.
            // OpenDevices is expected to fail and drop the old reference.
            equipment.hidDevice1 = (HidDevice)FormatterServices.GetUninitializedObject(typeof(HidDevice));
            equipment.hidDevice2 = (HidDevice)FormatterServices.GetUninitializedObject(typeof(HidDevice));

            Assert.False(equipment.OpenDevices());
            Assert.Null(equipment.hidDevice1);
        }
    }
}
