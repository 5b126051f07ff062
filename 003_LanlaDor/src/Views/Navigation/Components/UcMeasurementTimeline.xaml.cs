using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using BraviRen.Tools;

using SyvoMex.Model.Themes;

namespace LanlaDor.Views.Navigation.Components
{
    /// <summary>
    /// Line of the last measured values of a tag, oldest on the left, scaled to the control.
    /// </summary>
    public partial class UcMeasurementTimeline : UserControl
    {
        private const int MAX_VALUES = 50;

        private readonly List<double> m_lValues = new List<double>();

        public UcMeasurementTimeline()
        {
            InitializeComponent();
        }

        public void addValue(double value)
        {
            m_lValues.Add(value);
            // Keeps the last 50. The 51st value drops the oldest.
            if (m_lValues.Count > MAX_VALUES)
                m_lValues.RemoveAt(0);
            redraw();
        }

        public void clearValues()
        {
            m_lValues.Clear();
            redraw();
        }

        public void updateUserTheme(UITheme uitheme)
        {
            brdTimeline.BorderBrush = ColorAdapter.getBrush(uitheme.text_main);
            lineValues.Stroke = ColorAdapter.getBrush(uitheme.text_main);
        }

        private void CanvasTimeline_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Points are scaled to the actual canvas size, so a resize needs a redraw.
            redraw();
        }

        private void redraw()
        {
            PointCollection points = new PointCollection();
            double width = canvasTimeline.ActualWidth;
            double height = canvasTimeline.ActualHeight;
            // With no values or before layout gives a size, an empty collection is set and any
            // previous line disappears.
            if (m_lValues.Count > 0 && width > 0 && height > 0)
            {
                double min = m_lValues.Min();
                double max = m_lValues.Max();
                // When all values are equal, the range 1 puts every point on the bottom edge.
                double range = max > min ? max - min : 1;
                // A single value gives step 0: one point at x = 0.
                double step = m_lValues.Count > 1 ? width / (m_lValues.Count - 1) : 0;
                for (int i = 0; i < m_lValues.Count; i++)
                {
                    // Y is inverted because canvas y grows downward. With min 10, max 20 and
                    // height 100, value 15 lands at y 50 and value 20 at y 0.
                    points.Add(new Point(i * step, height - (m_lValues[i] - min) / range * height));
                }
            }
            lineValues.Points = points;
        }
    }
}
