// Stand-in for ScottPlot 4 (ScottPlot.WPF package): ScottPlot.Statistics.Population, holding its values.
namespace ScottPlot.Statistics
{
    public class Population
    {
        public double[] values;

        public Population(double[] values)
        {
            this.values = values;
        }
    }
}
