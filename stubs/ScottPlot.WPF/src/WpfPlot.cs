// Stand-in for ScottPlot 4 (ScottPlot.WPF package): the WpfPlot control. It shows what its Plot
// (plt) holds on a Canvas when Render is called: bars with error bars, population means with
// their min-max range, axis labels and tick labels.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

using ScottPlot.Statistics;

namespace ScottPlot
{
    public class WpfPlot : UserControl
    {
        public Plot plt { get; } = new Plot();

        private readonly Canvas m_canvas = new Canvas();

        public WpfPlot()
        {
            Content = m_canvas;
            SizeChanged += (s, e) => Render();
        }

        public void Render(bool skipIfCurrentlyRendering = false, bool lowQuality = false, bool recalculateLayout = false)
        {
            m_canvas.Children.Clear();
            double width = ActualWidth;
            double height = ActualHeight;
            if (width <= 0 || height <= 0)
                return;

            double x1, x2, y1, y2;
            plt.getLimits(out x1, out x2, out y1, out y2);
            double toX(double x) => (x - x1) / (x2 - x1) * width;
            double toY(double y) => height - (y - y1) / (y2 - y1) * height;

            foreach (Plot.BarSeries bar in plt.Bars)
            {
                for (int i = 0; i < bar.xs.Length; i++)
                {
                    double left = toX(bar.xs[i] - bar.barWidth / 2);
                    double right = toX(bar.xs[i] + bar.barWidth / 2);
                    double top = toY(System.Math.Max(bar.ys[i], 0));
                    double bottom = toY(System.Math.Min(bar.ys[i], 0));
                    addRectangle(left, top, right - left, bottom - top, Brushes.SteelBlue);
                    if (bar.errorY != null && i < bar.errorY.Length)
                        addLine(toX(bar.xs[i]), toY(bar.ys[i] - bar.errorY[i]), toX(bar.xs[i]), toY(bar.ys[i] + bar.errorY[i]));
                }
            }

            int iPosition = 0;
            foreach (PopulationMultiSeries multi in plt.Populations)
            {
                foreach (PopulationSeries series in multi.multiSeries)
                {
                    foreach (Population pop in series.populations)
                    {
                        addLine(toX(iPosition), toY(pop.min), toX(iPosition), toY(pop.max));
                        addRectangle(toX(iPosition - 0.3), toY(pop.mean) - 1, toX(iPosition + 0.3) - toX(iPosition - 0.3), 2, Brushes.SteelBlue);
                        iPosition++;
                    }
                }
            }

            if (plt.XTickPositions != null && plt.XTickLabels != null)
            {
                for (int i = 0; i < plt.XTickPositions.Length && i < plt.XTickLabels.Length; i++)
                    addText(plt.XTickLabels[i], toX(plt.XTickPositions[i]), height - 14);
            }
            if (!string.IsNullOrEmpty(plt.XLabelText))
                addText(plt.XLabelText, width / 2, height - 28);
            if (!string.IsNullOrEmpty(plt.YLabelText))
                addText(plt.YLabelText, 2, 2);
        }

        private void addRectangle(double left, double top, double w, double h, Brush fill)
        {
            Rectangle rect = new Rectangle { Width = System.Math.Max(w, 0), Height = System.Math.Max(h, 0), Fill = fill };
            Canvas.SetLeft(rect, left);
            Canvas.SetTop(rect, top);
            m_canvas.Children.Add(rect);
        }

        private void addLine(double xa, double ya, double xb, double yb)
        {
            m_canvas.Children.Add(new Line { X1 = xa, Y1 = ya, X2 = xb, Y2 = yb, Stroke = Brushes.Black, StrokeThickness = 1 });
        }

        private void addText(string text, double left, double top)
        {
            TextBlock block = new TextBlock { Text = text, FontSize = 10 };
            Canvas.SetLeft(block, left);
            Canvas.SetTop(block, top);
            m_canvas.Children.Add(block);
        }
    }
}
