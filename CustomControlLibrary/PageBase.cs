using System.Windows.Controls;

namespace CustomControlLibrary
{
    /// <summary>
    /// Base of the pages shown in the main window's frame.
    /// </summary>
    public class PageBase : Page
    {
        /// <summary>
        /// Set by each page when it is loaded.
        /// </summary>
        public WindowBase mainWindow;

        /// <summary>
        /// Asked before another page is shown; a page that is busy overrides it to confirm.
        /// </summary>
        public virtual bool CanNavigate()
        {
            return true;
        }
    }
}
