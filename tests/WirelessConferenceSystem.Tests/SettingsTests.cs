/*
 * Runs each test in a fresh temporary working directory. The constructor creates it and Dispose
 * restores the previous directory and deletes it, so no settings file carries over from one test
 * to the next.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CommonModule;
using Xunit;

// UserConfig and Monitors are static and UserConfig works in the current directory.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WirelessConferenceSystem.Tests
{
    public class SettingsTests : IDisposable
    {
        private readonly string previousDirectory = Directory.GetCurrentDirectory();
        /// <summary>
        /// A random name means each test starts with no UserConfig.xml.
        /// </summary>
        private readonly string directory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public SettingsTests()
        {
            Directory.CreateDirectory(directory);
            Directory.SetCurrentDirectory(directory);
        }

        public void Dispose()
        {
            // The previous directory is restored first, so the one being deleted is no longer the
            // working directory.
            Directory.SetCurrentDirectory(previousDirectory);
            Directory.Delete(directory, true);
        }

        [Fact]
        public void MissingSettingsAreWrittenAsDefaultsAndSavedValuesSurviveAReload()
        {
            // With no file present, LoadDocument returns non-null and writes the file with its
            // default values.
            Assert.NotNull(UserConfig.LoadDocument());
            Assert.True(File.Exists("UserConfig.xml"));
            Assert.Equal("Welcome to the Meeting", UserConfig.GetConfig("Config/SecondaryScreen/StringTitle"));

            UserConfig.ModifyConfigAndSave("Config/SecondaryScreen/StringTitle", "Budget 2027");

            // After a save, a reload returns null, and the saved value is read back instead of the
            // default.
            Assert.Null(UserConfig.LoadDocument());
            Assert.Equal("Budget 2027", UserConfig.GetConfig("Config/SecondaryScreen/StringTitle"));
        }

        [Fact]
        public void ASettingsFileCutShortIsReportedAndReplacedByDefaults()
        {
            // The XML breaks off with its elements left open.
            File.WriteAllText("UserConfig.xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?><Config><SecondaryScreen>");

            Assert.NotNull(UserConfig.LoadDocument());

            Assert.Equal("Welcome to the Meeting", UserConfig.GetConfig("Config/SecondaryScreen/StringTitle"));
            // The first load replaced the broken file with defaults, so loading again returns
            // null.
            Assert.Null(UserConfig.LoadDocument());
        }

        [Fact]
        public void WithOneScreenThereIsNoSecondaryScreenAndAnEmptyNameIsSaved()
        {
            UserConfig.LoadDocument();

            // Expects a machine with a single display. The search then leaves the secondary screen
            // null and saves an empty device name, which the reload reads back.
            Monitors.ScreenInitialize();

            Assert.NotNull(Monitors.PrimaryScreen);
            Assert.Null(Monitors.SecondaryScreen);
            UserConfig.LoadDocument();
            Assert.Equal("", UserConfig.GetConfig("Config/SecondaryScreen/DeviceName"));
        }
    
        [Fact]
        public void ASecondSearchForgetsTheScreensOfTheFirst()
        {
            UserConfig.LoadDocument();
            // Leaves a screen in the list as if an earlier search had found it; ScreenInitialize
            // is expected to clear the list first.
            Monitors._secondaryScreens.Add(Screen.PrimaryScreen);

            Monitors.ScreenInitialize();

            Assert.Empty(Monitors._secondaryScreens);
            Assert.Null(Monitors.SecondaryScreen);
        }
    }
}
