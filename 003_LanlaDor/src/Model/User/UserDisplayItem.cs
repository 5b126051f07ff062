using System.IO;

using SyvoMex.Model.Users;

namespace LanlaDor.Model.User
{
    /// <summary>
    /// A user as listed from the users folder: its folder, its display name (the folder's name,
    /// which is the login) and its role.
    /// </summary>
    public class UserDisplayItem
    {
        public string StrTargetFolder { get; set; } = string.Empty;

        public string StrDisplayName
        {
            get { return Path.GetFileName(StrTargetFolder.TrimEnd('/', '\\')); }
        }

        public EnuUserType EUserRole { get; set; }
    }
}
