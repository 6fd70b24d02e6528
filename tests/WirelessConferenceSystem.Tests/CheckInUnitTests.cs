/*
 * Checks CheckInUnit's index validation against ProjectData.CheckInData. The constructor seeds
 * that data with one check-in at index 5, and xUnit runs the constructor again before every test,
 * so each test starts from the same data.
 */
using System;
using CommonModule;
using EF_DAL;
using Pages;
using Xunit;

namespace WirelessConferenceSystem.Tests
{
    public class CheckInUnitTests
    {
        /// <summary>
        /// Static so that every test sees the same ID; the Edit test uses it to claim index 5 as
        /// its own record.
        /// </summary>
        private static readonly Guid ExistingID = Guid.NewGuid();

        public CheckInUnitTests()
        {
            CheckIn existing = CheckIn.CreateCheckIn(ExistingID, 5);
            ProjectData.CheckInData = new CheckInCollection(new[] { existing }, null);
        }

        /// <summary>
        /// 0 and 128 are the values just outside the accepted range of 1 to 127.
        /// </summary>
        [Theory]
        [InlineData(0)]
        [InlineData(128)]
        public void AnIndexOutsideTheUnitRangeIsRejected(int index)
        {
            CheckInUnit unit = new CheckInUnit { State = StateEnum.Add, Index = index };

            Assert.False(unit.Validate());
            Assert.Equal("Range of unit number from:1-127.", unit["Index"]);
        }

        [Fact]
        public void AddingAnExistingIndexIsRejected()
        {
            CheckInUnit unit = new CheckInUnit { State = StateEnum.Add, Index = 5 };

            Assert.False(unit.Validate());
            // The message shows the index as three digits.
            Assert.Equal("Unit \"005\" is existed.", unit["Index"]);

            unit.Index = 6;
            Assert.True(unit.Validate());
        }

        [Fact]
        public void EditingKeepsItsOwnIndexButNotAnothers()
        {
            CheckInUnit unit = new CheckInUnit { State = StateEnum.Edit, CheckInID = ExistingID, Index = 5 };
            Assert.True(unit.Validate());

            unit.CheckInID = Guid.NewGuid();
            // With a different ID, index 5 belongs to another record and is refused.
            Assert.False(unit.Validate());
        }
    }
}
