// Stand-in for ScottPlot 4 (ScottPlot.WPF package): ScottPlot.Statistics.Population.
using System.Linq;

namespace ScottPlot.Statistics
{
    public class Population
    {
        public double mean;
        public double min;
        public double max;

        public Population(double[] values)
        {
            mean = values.Average();
            min = values.Min();
            max = values.Max();
        }
    }
}
