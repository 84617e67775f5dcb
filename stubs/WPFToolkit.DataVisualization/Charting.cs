// Stand-in for the WPF Toolkit charting controls (not served by any registry): a chart that holds
// series bound to item sources, and axes. The series keep their items and bindings; drawing is
// left to a real charting library.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

namespace System.Windows.Controls.DataVisualization.Charting
{
    [ContentProperty("Series")]
    public class Chart : Control
    {
        public object Title { get; set; }
        public Collection<Series> Series { get; } = new ObservableCollection<Series>();
        public Collection<Axis> Axes { get; } = new ObservableCollection<Axis>();
    }

    public abstract class Series : Control
    {
        public object Title { get; set; }
        public ObservableCollection<object> LegendItems { get; } = new ObservableCollection<object>();
    }

    public abstract class DataPointSeries : Series
    {
        public IEnumerable ItemsSource { get; set; }
        public Binding DependentValueBinding { get; set; }
        public Binding IndependentValueBinding { get; set; }
    }

    public class ColumnSeries : DataPointSeries { }
    public class PieSeries : DataPointSeries { }
    public class LineSeries : DataPointSeries { }
    public class AreaSeries : DataPointSeries { }
    public class BubbleSeries : DataPointSeries { public Binding SizeValueBinding { get; set; } }

    public enum AxisOrientation { X = 1, Y = 2 }
    public abstract class Axis : Control { public AxisOrientation Orientation { get; set; } public object Title { get; set; } }
    public class CategoryAxis : Axis { }
    public class LinearAxis : Axis { }
}
