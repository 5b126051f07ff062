// Stand-in for ScottPlot 4 (ScottPlot.WPF package): the LineStyle enum.
namespace ScottPlot
{
    public enum LineStyle
    {
        Dot
    }
}
