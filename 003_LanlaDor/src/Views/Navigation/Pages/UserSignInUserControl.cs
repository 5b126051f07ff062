using LanlaDor.Model.User;
using SyvoMex.Model.Users;

namespace LanlaDor.Views.Navigation.Pages
{
    /// <summary>
    /// The user type is named by its full namespace.
    /// </summary>
    public delegate void UserSignedInEventHandler(object sender, SyvoMex.Model.Users.UserBase user);
    public delegate void LoginRequestedEventHandler(object sender, string currentUser);
}
