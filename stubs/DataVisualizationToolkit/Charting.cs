// Stand-in for the WPF charting toolkit (stubs/): a chart and its series hold their values and
// draw nothing; the legends beside the charts show the figures.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.Windows.Markup;

namespace System.Windows.Controls.DataVisualization.Charting
{
    public interface ISeries
    {
    }

    [ContentProperty("Series")]
    public class Chart : Control
    {
        public Collection<ISeries> Series { get; } = new ObservableCollection<ISeries>();
    }

    public class DataPointSeries : FrameworkElement, ISeries
    {
        public IEnumerable ItemsSource { get; set; }
        public string IndependentValuePath { get; set; }
        public string DependentValuePath { get; set; }
        public Binding IndependentValueBinding { get; set; }
        public Binding DependentValueBinding { get; set; }
        public Style DataPointStyle { get; set; }
        public Style LegendItemStyle { get; set; }
    }

    public class PieSeries : DataPointSeries
    {
    }

    public class ColumnSeries : DataPointSeries
    {
    }
}
