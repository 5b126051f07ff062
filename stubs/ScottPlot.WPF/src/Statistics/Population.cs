// Stand-in for ScottPlot 4 (ScottPlot.WPF package): ScottPlot.Statistics.Population.
using System;
using System.Linq;

namespace ScottPlot.Statistics
{
    public class Population
    {
        public double[] values;
        public double mean;
        public double min;
        public double max;
        public double stDev;

        public Population(double[] values)
        {
            if (values == null || values.Length == 0)
                throw new ArgumentException("values must not be empty");

            this.values = values;
            mean = values.Average();
            min = values.Min();
            max = values.Max();
            stDev = Math.Sqrt(values.Sum(v => (v - mean) * (v - mean)) / values.Length);
        }
    }
}
