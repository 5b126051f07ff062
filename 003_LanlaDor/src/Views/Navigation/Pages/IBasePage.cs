/*
 * Delegates for page navigation and quick start, and a page contract to refresh from
 * configuration. This BackPageEventHandler is a separate type from the navigation component one.
 */
using LanlaDor.Model;

namespace LanlaDor.Views.Navigation.Pages
{
    public delegate void BackPageEventHandler(object sender);
    public delegate void QuickStartCommonFunctionEventHandler(EnuGuiAllowedFunction eGuiFunction);
    public delegate void QuickStartFinishedEventHandler(object sender, object result);

    public interface IBasePage
    {
        void updatePageFromConfiguration();
    }
}
