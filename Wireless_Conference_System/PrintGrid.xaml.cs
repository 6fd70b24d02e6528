using System.Windows;
using System.Windows.Controls;

namespace Wireless_Conference_System
{
    /// <summary>
    /// The page that Page8 fills with a proposal's result and writes to XPS.
    /// </summary>
    public partial class PrintGrid : Grid
    {
        public PrintGrid()
        {
            InitializeComponent();
            // It is in no window, so it is laid out once here; UpdateLayout then lays out its changes.
            Measure(new Size(Width, Height));
            Arrange(new Rect(0, 0, Width, Height));
        }
    }
}
