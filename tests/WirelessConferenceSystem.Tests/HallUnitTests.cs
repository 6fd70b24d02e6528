/*
 * Checks that Unit raises PropertyChanged with each changed property's name, once per change and
 * in the order of the changes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using EF_DAL;
using Xunit;

namespace WirelessConferenceSystem.Tests
{
    public class HallUnitTests
    {
        [Fact]
        public void ABoundViewIsToldOfEachChangeToAUnit()
        {
            Unit unit = Unit.CreateUnit(System.Guid.NewGuid(), 3);
            List<string> changed = new List<string>();
            ((INotifyPropertyChanged)unit).PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            unit.UserName = "Chair";
            unit.LocateX = 40;

            Assert.Equal(new[] { "UserName", "LocateX" }, changed);
        }
    }
}
