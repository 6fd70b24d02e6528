/*
 * Sorts the attached screens into the primary one and the rest, then chooses which non-primary
 * screen to use as the secondary display and records that choice in the user configuration.
 * ScreenInitialize runs the two steps in the order needed, because the choice reads the list that
 * the search fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CommonModule
{
    public static class Monitors
    {
        public static List<Screen> _secondaryScreens = new List<Screen>();

        public static Screen PrimaryScreen = null;//主显示器
        public static Screen SecondaryScreen = null; //副显示器，与逻辑上一致

        public static void SearchMonitors()//遍历显示器，分为两类，主显示器和所有副显示器
        {
            PrimaryScreen = null;
            SecondaryScreen = null;
            _secondaryScreens.Clear();

            Screen[] screens = Screen.AllScreens;
            int screensCount = screens.Count();
            for (int i = 0; i < screensCount; i++)
            {
                if (screens[i].Primary == true)
                {
                    PrimaryScreen = screens[i];
                }
                else
                {
                    // The list is cleared above, so it holds only the screens attached now.
                    _secondaryScreens.Add(screens[i]);
                }

            }

        }

        /// <summary>
        /// UserConfig must already be loaded, because the saved name is read from its document. If
        /// the saved screen is gone but other screens exist, the first in the list is taken and its
        /// name is saved. With none, the saved name is cleared and SecondaryScreen stays null.
        /// </summary>
        public static void SelectSecondaryScreen()
        {
            SecondaryScreen = null;

            string deviceName = UserConfig.GetConfig("Config/SecondaryScreen/DeviceName");
            foreach (Screen secondaryScreen in _secondaryScreens)
            {
                if (deviceName == secondaryScreen.DeviceName)
                {
                    SecondaryScreen = secondaryScreen;
                    break;
                }
            }

            if(SecondaryScreen == null)
            {
                if(_secondaryScreens.Count != 0)
                {
                    SecondaryScreen = _secondaryScreens.First();
                    UserConfig.ModifyConfigAndSave("Config/SecondaryScreen/DeviceName", SecondaryScreen.DeviceName);
                }
                else
                {
                    UserConfig.ModifyConfigAndSave("Config/SecondaryScreen/DeviceName", "");
                }

            
             }
        }

        public static void ScreenInitialize()
        {
            SearchMonitors();

            SelectSecondaryScreen();


        }
    }
}
