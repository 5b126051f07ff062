using SyvoMex.Model.Users;

namespace LanlaDor.Views
{
    /// <summary>
    /// Lets a view adapt to the level of the given user.
    /// </summary>
    public interface IUserManagement
    {
        void manageUserLevel(UserBase user);
    }
}
