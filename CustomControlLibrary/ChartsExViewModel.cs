using System.Collections.ObjectModel;
using System.Windows.Media;

namespace CustomControlLibrary
{
    /// <summary>
    /// The results that the pie and column series show.
    /// </summary>
    public class ChartsExViewModel
    {
        public ObservableCollection<ResultValue> ChartData { get; } = new ObservableCollection<ResultValue>();
    }

    /// <summary>
    /// One option of a result: its label, its count and its legend colour.
    /// </summary>
    public class ResultValue
    {
        public string Item { get; set; }
        public int ItemCount { get; set; }
        public Brush ItemColor { get; set; }
    }
}
