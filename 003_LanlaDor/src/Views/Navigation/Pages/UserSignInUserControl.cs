/*
 * Delegate raised with the current user's name string when a login is requested.
 */
using LanlaDor.Model.User;
using SyvoMex.Model.Users;

namespace LanlaDor.Views.Navigation.Pages
{
    public delegate void LoginRequestedEventHandler(object sender, string currentUser);
}
