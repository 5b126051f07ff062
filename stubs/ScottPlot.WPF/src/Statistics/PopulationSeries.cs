// Stand-in for ScottPlot 4 (ScottPlot.WPF package): ScottPlot.Statistics.PopulationSeries.
namespace ScottPlot.Statistics
{
    public class PopulationSeries
    {
        public Population[] populations;
        public string seriesLabel;

        public PopulationSeries(Population[] populations, string seriesLabel = null)
        {
            this.populations = populations;
            this.seriesLabel = seriesLabel;
        }
    }
}
