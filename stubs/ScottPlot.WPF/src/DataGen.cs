// Stand-in for ScottPlot 4 (ScottPlot.WPF package): DataGen, the data generator the callers use.
namespace ScottPlot
{
    public static class DataGen
    {
        /// <summary>
        /// pointCount values: offset, offset + spacing, offset + 2 * spacing, ...
        /// </summary>
        public static double[] Consecutive(int pointCount = 100, double spacing = 1, double offset = 0)
        {
            double[] values = new double[pointCount];
            for (int i = 0; i < pointCount; i++)
                values[i] = i * spacing + offset;
            return values;
        }
    }
}
