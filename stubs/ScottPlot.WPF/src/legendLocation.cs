// Stand-in for ScottPlot 4 (ScottPlot.WPF package): the legendLocation enum.
namespace ScottPlot
{
    public enum legendLocation
    {
        lowerRight
    }
}
