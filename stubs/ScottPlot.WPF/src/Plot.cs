// Stand-in for ScottPlot 4 (ScottPlot.WPF package): ScottPlot.Plot, with the members 003 calls.
// It holds what it is given to plot (bars, populations), the y axis limits, labels and ticks;
// legend and grid change nothing.
using System.Collections.Generic;

using ScottPlot.Statistics;

namespace ScottPlot
{
    public class Plot
    {
        public class BarSeries
        {
            public double[] xs;
            public double[] ys;
            public double[] errorY;
            public string label;
            public double barWidth;
        }

        public List<BarSeries> Bars { get; } = new List<BarSeries>();
        public List<PopulationMultiSeries> Populations { get; } = new List<PopulationMultiSeries>();

        public double? AxisY1 { get; private set; }
        public double? AxisY2 { get; private set; }

        public string XLabelText { get; private set; }
        public string YLabelText { get; private set; }
        public double[] XTickPositions { get; private set; }
        public string[] XTickLabels { get; private set; }

        public void Clear()
        {
            Bars.Clear();
            Populations.Clear();
        }

        public void PlotBar(double[] xs, double[] ys, double[] errorY = null, string label = null, double barWidth = 0.8)
        {
            Bars.Add(new BarSeries { xs = xs, ys = ys, errorY = errorY, label = label, barWidth = barWidth });
        }

        public void PlotPopulations(PopulationMultiSeries multiSeries)
        {
            Populations.Add(multiSeries);
        }

        /// <summary>
        /// Ignored in this stub, unlike ScottPlot, which styles the plot's grid lines with these
        /// arguments.
        /// </summary>
        public void Grid(LineStyle lineStyle = LineStyle.Dot, bool? enableVertical = null)
        {
        }

        public void Axis(double? y1 = null, double? y2 = null)
        {
            AxisY1 = y1 ?? AxisY1;
            AxisY2 = y2 ?? AxisY2;
        }

        /// <summary>
        /// Ignored in this stub, unlike ScottPlot, which shows the labelled series in a legend.
        /// </summary>
        public void Legend(bool enableLegend = true, legendLocation location = legendLocation.lowerRight)
        {
        }

        public void XLabel(string xLabel)
        {
            XLabelText = xLabel;
        }

        public void YLabel(string yLabel)
        {
            YLabelText = yLabel;
        }

        public void XTicks(double[] positions, string[] labels)
        {
            XTickPositions = positions;
            XTickLabels = labels;
        }
    }
}
