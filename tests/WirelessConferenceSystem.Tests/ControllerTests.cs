using CommonModule;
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
    }
}
