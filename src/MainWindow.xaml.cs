/*
 * Shows random points in a WPF chart. The constructor fills two ten-point lists and makes the
 * window its own DataContext. It then adds a scatter line series in code, bound to Data2, with
 * selectors that read each point's X and Y. The button gives every scatter line series a style
 * from the window resources, then removes and re-adds it so the chart picks up the new point
 * style.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Collections.Generic;
using Telerik.Windows.Controls.ChartView;
using System.Windows.Data;
using System.Windows.Controls.Primitives;

namespace ScatterSeries
{
    public partial class MainWindow : Window
    {
        private Random rnd = new Random();

        /// <summary>
        /// These properties raise no change notification, so they are filled before any binding
        /// reads them.
        /// </summary>
        public IEnumerable<PlotInfo> Data { get; set; }
        public IEnumerable<PlotInfo> Data2 { get; set; }

        public MainWindow()
        {
            Data = GetData();
            Data2 = GetData();

            this.InitializeComponent();
            this.DataContext = this;

            var binding = new Binding("Data2") { Source = this };

            var series = new ScatterLineSeries()
            {
                XValueBinding = new GenericDataPointBinding<PlotInfo, int>()
                {
                    ValueSelector = (p) => p.ValueX
                },
                YValueBinding = new GenericDataPointBinding<PlotInfo, int>()
                {
                    ValueSelector = (p) => p.ValueY
                }
            };
            series.SetBinding(ChartSeries.ItemsSourceProperty, binding);

            CartesianChart.Series.Add(series);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Matching series are collected first and changed after the loop, because removing
            // from Series while enumerating it would break the enumeration.
            List<CartesianSeries> updateSeriesList = new List<CartesianSeries>();
            foreach (var series in CartesianChart.Series)
            {
                if (series is ScatterLineSeries) {
                    ((PointTemplateSeries)series).DefaultVisualStyle = this.Resources["DataPointStyle"] as Style;

                    updateSeriesList.Add(series);
                }
            }

            foreach (var series in updateSeriesList)
            {
                CartesianChart.Series.Remove(series);
                CartesianChart.Series.Add(series);
            }
        }

        private IEnumerable<PlotInfo> GetData()
        {
            var data = new List<PlotInfo>();

            for (int i = 0; i < 10; i++)
            {
                PlotInfo info = new PlotInfo();
                // Next(10, 99) excludes its upper bound, so each coordinate falls between 10 and
                // 98.
                info.ValueX = rnd.Next(10, 99);
                info.ValueY = rnd.Next(10, 99);
                data.Add(info);
            }

            return data;
        }
    }

    public class PlotInfo
    {
        public int ValueX { get; set; }
        public int ValueY { get; set; }
    }
}
