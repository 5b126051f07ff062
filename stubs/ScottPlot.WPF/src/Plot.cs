// Stand-in for ScottPlot 4 (ScottPlot.WPF package): ScottPlot.Plot, with the members 003 calls.
// It keeps what is plotted (bars, populations), the axis limits, labels, ticks, legend and grid;
// WpfPlot.Render draws it.
using System.Collections.Generic;
using System.Linq;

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

        private readonly List<BarSeries> m_lBars = new List<BarSeries>();
        private readonly List<PopulationMultiSeries> m_lPopulations = new List<PopulationMultiSeries>();

        public IReadOnlyList<BarSeries> Bars { get { return m_lBars; } }
        public IReadOnlyList<PopulationMultiSeries> Populations { get { return m_lPopulations; } }

        public double? AxisX1 { get; private set; }
        public double? AxisX2 { get; private set; }
        public double? AxisY1 { get; private set; }
        public double? AxisY2 { get; private set; }

        public string XLabelText { get; private set; }
        public string YLabelText { get; private set; }
        public double[] XTickPositions { get; private set; }
        public string[] XTickLabels { get; private set; }

        public bool LegendVisible { get; private set; }
        public legendLocation LegendLocation { get; private set; }
        public bool GridVisible { get; private set; } = true;
        public LineStyle GridLineStyle { get; private set; } = LineStyle.Solid;
        public bool GridVertical { get; private set; } = true;

        public void Clear()
        {
            m_lBars.Clear();
            m_lPopulations.Clear();
        }

        public BarSeries PlotBar(double[] xs, double[] ys, double[] errorY = null, string label = null, double barWidth = 0.8)
        {
            BarSeries bar = new BarSeries { xs = xs, ys = ys, errorY = errorY, label = label, barWidth = barWidth };
            m_lBars.Add(bar);
            return bar;
        }

        public PopulationMultiSeries PlotPopulations(PopulationMultiSeries multiSeries)
        {
            m_lPopulations.Add(multiSeries);
            return multiSeries;
        }

        public void Grid(bool? enable = null, LineStyle lineStyle = LineStyle.Solid, bool? enableVertical = null)
        {
            if (enable.HasValue)
                GridVisible = enable.Value;
            GridLineStyle = lineStyle;
            if (enableVertical.HasValue)
                GridVertical = enableVertical.Value;
        }

        public void Axis(double? x1 = null, double? x2 = null, double? y1 = null, double? y2 = null)
        {
            if (x1.HasValue) AxisX1 = x1;
            if (x2.HasValue) AxisX2 = x2;
            if (y1.HasValue) AxisY1 = y1;
            if (y2.HasValue) AxisY2 = y2;
        }

        public void Legend(bool enableLegend = true, legendLocation location = legendLocation.lowerRight)
        {
            LegendVisible = enableLegend;
            LegendLocation = location;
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

        /// <summary>
        /// The limits drawn: the set axis limits, else the extent of the data (bars from 0).
        /// </summary>
        public void getLimits(out double x1, out double x2, out double y1, out double y2)
        {
            List<double> xs = new List<double>();
            List<double> ys = new List<double> { 0 };
            foreach (BarSeries bar in m_lBars)
            {
                for (int i = 0; i < bar.xs.Length; i++)
                {
                    double err = (bar.errorY != null && i < bar.errorY.Length) ? bar.errorY[i] : 0;
                    xs.Add(bar.xs[i] - bar.barWidth / 2);
                    xs.Add(bar.xs[i] + bar.barWidth / 2);
                    ys.Add(bar.ys[i] + err);
                    ys.Add(bar.ys[i] - err);
                }
            }
            int iPosition = 0;
            foreach (PopulationMultiSeries multi in m_lPopulations)
            {
                foreach (PopulationSeries series in multi.multiSeries)
                {
                    foreach (Population pop in series.populations)
                    {
                        xs.Add(iPosition - 0.5);
                        xs.Add(iPosition + 0.5);
                        ys.Add(pop.min);
                        ys.Add(pop.max);
                        iPosition++;
                    }
                }
            }
            if (xs.Count == 0)
            {
                xs.Add(-1);
                xs.Add(1);
            }

            x1 = AxisX1 ?? xs.Min();
            x2 = AxisX2 ?? xs.Max();
            y1 = AxisY1 ?? ys.Min();
            y2 = AxisY2 ?? ys.Max();
            if (x2 <= x1) x2 = x1 + 1;
            if (y2 <= y1) y2 = y1 + 1;
        }
    }
}
