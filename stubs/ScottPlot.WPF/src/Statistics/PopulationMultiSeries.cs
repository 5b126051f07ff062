// Stand-in for ScottPlot 4 (ScottPlot.WPF package): ScottPlot.Statistics.PopulationMultiSeries.
namespace ScottPlot.Statistics
{
    public class PopulationMultiSeries
    {
        public PopulationSeries[] multiSeries;

        public int seriesCount { get { return multiSeries.Length; } }

        public PopulationMultiSeries(PopulationSeries[] multiSeries)
        {
            this.multiSeries = multiSeries;
        }
    }
}
