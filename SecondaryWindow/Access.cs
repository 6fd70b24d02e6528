/*
 * Exposes a static field through which code can reach a SecondWindow instance.
 */
using EF_DAL;
using CommonModule;

namespace SecondaryWindow
{
    public static class Access
    {
        public static SecondWindow TheSecondWindow;
    }
}
