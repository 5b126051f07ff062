// Stand-in for ScottPlot 4 (ScottPlot.WPF package): the WpfPlot control, a plain control holding
// its Plot (plt); Render draws nothing.
using System.Windows.Controls;

namespace ScottPlot
{
    public class WpfPlot : UserControl
    {
        public Plot plt { get; } = new Plot();

        public void Render(bool skipIfCurrentlyRendering = false, bool lowQuality = false, bool recalculateLayout = false)
        {
        }
    }
}
