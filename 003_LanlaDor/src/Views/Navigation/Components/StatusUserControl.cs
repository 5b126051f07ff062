/*
 * Delegates for clicks on an application's installer state and for changes in a property's
 * visibility or move direction.
 */
namespace LanlaDor.Views.Navigation.Components
{
    public delegate void InstallerStateClickHandler(object sender, string applicationName, bool isInstallRequest);
    public delegate void StatusChangedHandler(object sender, string propertyName, bool isVisible, bool bIsUpMove, bool bIsDownMove);
}
