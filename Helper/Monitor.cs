/*
 * Reads every screen from Windows Forms' Screen.AllScreens and loops over them by index.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Helper
{
    public class Monitor
    {
        public void get()
        {
            var sc=Screen.AllScreens;
            for (int i = 0; i < sc.Count(); i++)
            {
                
            }
        }
    }
}
