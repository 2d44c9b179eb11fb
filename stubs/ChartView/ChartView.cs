// Stand-in for the outside chart library that no registry serves: only the members that
// ScatterSeries uses. The chart draws each series as a line through its points, on linear axes
// that all series share, and gives each point a visual where the series has a point style.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.ChartView")]

namespace Telerik.Windows.Controls.ChartView
{
    // A Grid gives each series, one of its children, the chart's whole area.
    [ContentProperty("Series")]
    public class RadCartesianChart : Grid
    {
        public RadCartesianChart()
        {
            Series.CollectionChanged += (sender, e) =>
            {
                foreach (ChartSeries removed in e.OldItems ?? new object[0])
                    Children.Remove(removed);
                foreach (ChartSeries added in e.NewItems ?? new object[0])
                {
                    // A series takes its point style when it is added to the chart.
                    added.PointStyle = (added as PointTemplateSeries)?.DefaultVisualStyle;
                    Children.Add(added);
                }
                Draw();
            };
            SizeChanged += (sender, e) => Draw();
        }

        public ObservableCollection<CartesianSeries> Series { get; } = new ObservableCollection<CartesianSeries>();

        public LinearAxis HorizontalAxis { get; set; }

        public LinearAxis VerticalAxis { get; set; }

        internal void Draw()
        {
            var points = Series.Select(series => series.GetPoints()).ToArray();
            var all = points.SelectMany(p => p).ToArray();
            HorizontalAxis.SetRange(all.Select(p => p.X));
            VerticalAxis.SetRange(all.Select(p => p.Y));
            for (int i = 0; i < points.Length; i++)
                Series[i].Draw(points[i].Select(p => new Point(
                    HorizontalAxis.Map(p.X, ActualWidth),
                    ActualHeight - VerticalAxis.Map(p.Y, ActualHeight))).ToArray());
        }
    }

    public class LinearAxis
    {
        private double minimum, maximum;

        internal void SetRange(IEnumerable<double> values)
        {
            minimum = values.DefaultIfEmpty().Min();
            maximum = values.DefaultIfEmpty().Max();
        }

        // Places a value on a length that runs from the least value to the greatest.
        internal double Map(double value, double length) =>
            maximum > minimum ? (value - minimum) / (maximum - minimum) * length : length / 2;
    }

    public abstract class ChartSeries : Canvas
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable), typeof(ChartSeries),
            new PropertyMetadata(null, (d, e) => (((ChartSeries)d).Parent as RadCartesianChart)?.Draw()));

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        internal Style PointStyle { get; set; }

        internal abstract Point[] GetPoints();

        internal void Draw(Point[] points)
        {
            Children.Clear();
            Children.Add(new Polyline { Points = new PointCollection(points), Stroke = Brushes.SteelBlue, StrokeThickness = 2 });
            if (PointStyle == null)
                return;
            foreach (var point in points)
            {
                var visual = (FrameworkElement)Activator.CreateInstance(PointStyle.TargetType);
                visual.Style = PointStyle;
                // A shape fills its Width by Height, so the style's points are scaled to that size
                // rather than clipped to it.
                if (visual is Shape shape)
                    shape.Stretch = Stretch.Fill;
                SetLeft(visual, point.X - visual.Width / 2);
                SetTop(visual, point.Y - visual.Height / 2);
                Children.Add(visual);
            }
        }
    }

    public abstract class CartesianSeries : ChartSeries
    {
    }

    public abstract class PointTemplateSeries : CartesianSeries
    {
        public Style DefaultVisualStyle { get; set; }
    }

    public class ScatterLineSeries : PointTemplateSeries
    {
        public DataPointBinding XValueBinding { get; set; }

        public DataPointBinding YValueBinding { get; set; }

        internal override Point[] GetPoints() => ItemsSource == null ? new Point[0] : ItemsSource.Cast<object>()
            .Select(item => new Point(XValueBinding.GetValue(item), YValueBinding.GetValue(item))).ToArray();
    }

    // In XAML a binding is written as the name of the item's property that holds the value.
    [TypeConverter(typeof(PropertyNameConverter))]
    public abstract class DataPointBinding
    {
        internal abstract double GetValue(object item);
    }

    public class GenericDataPointBinding<TElement, TResult> : DataPointBinding
    {
        public Func<TElement, TResult> ValueSelector { get; set; }

        internal override double GetValue(object item) =>
            Convert.ToDouble(ValueSelector((TElement)item), CultureInfo.InvariantCulture);
    }

    public class PropertyNameConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) =>
            sourceType == typeof(string);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) =>
            new GenericDataPointBinding<object, object>
            {
                ValueSelector = item => item.GetType().GetProperty((string)value).GetValue(item)
            };
    }
}
