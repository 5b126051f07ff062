/*
 * Delegates used by navigation components for moving or unpinning widget lines, going back a page,
 * applying a user theme and quick-start actions.
 */
using LanlaDor.Model;

namespace LanlaDor.Views.Component.Navigation
{
    public delegate void MoveWidgetLineHandler(object sender, bool bMoveDown);
    public delegate void UnpinWidgetLineHandler(object sender);
    /// <summary>
    /// Same signature as BackPageEventHandler in LanlaDor.Views.Navigation.Pages but a distinct
    /// type, so an instance of one cannot be converted to the other.
    /// </summary>
    public delegate void BackPageEventHandler(object sender);
    public delegate void ApplyUserThemeEventHandler(object sender, SyvoMex.Model.Themes.UserTheme theme);
    public delegate void QuickStartFunctionEventHandler(object sender, object result);
    public delegate void QuickStartSettingsEventHandler(object sender);
    public delegate void QuickStartRequiredHandler(EnuGuiAllowedFunction eFunction, string strTargetKey);
}
