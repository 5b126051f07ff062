/*
 * Contract for components that are updated with a UserBase user.
 */
using SyvoMex.Model.Users;

namespace SyvoMex.Interfaces
{
    public interface IUserManagement
    {
        void updateUser(UserBase user);
    }
}
