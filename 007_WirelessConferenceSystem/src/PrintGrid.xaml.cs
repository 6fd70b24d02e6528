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
        }
    }
}
