using System.Collections.Generic;

namespace SyvoMex.Model.Users
{
    /// <summary>
    /// Display names of the user roles, and the roles a user may give to others
    /// </summary>
    public static class UserRoles
    {
        private static readonly Dictionary<EnuUserType, string> m_mapNames = new Dictionary<EnuUserType, string>()
        {
            { EnuUserType.None, "None" },
            { EnuUserType.User, "User" },
            { EnuUserType.user_plus, "User plus" },
            { EnuUserType.client, "Client" },
            { EnuUserType.COMPANY_USER, "Company user" },
            { EnuUserType.VIEWER, "Viewer" },
            { EnuUserType.OPERATOR, "Operator" },
            { EnuUserType.OPERATOR_R_D, "R&D operator" },
            { EnuUserType.Production, "Production" },
            { EnuUserType.Supervisor, "Supervisor" },
            { EnuUserType.Manager, "Manager" },
            { EnuUserType.DamValidation, "DAM validation" },
            { EnuUserType.Manufacturer, "Manufacturer" },
            { EnuUserType.Support, "Support" },
            { EnuUserType.Analyst, "Analyst" },
            { EnuUserType.SuperAnalyst, "Super analyst" },
            { EnuUserType.MODERATOR, "Moderator" },
            { EnuUserType.Engineer, "Engineer" },
            { EnuUserType.Developer, "Developer" },
            { EnuUserType.Administrator, "Administrator" },
            { EnuUserType.Superuser, "Super user" },
        };

        /// <summary>
        /// Display name of the role
        /// </summary>
        public static string getTranslatedString(EnuUserType eRole)
        {
            return m_mapNames[eRole];
        }

        /// <summary>
        /// Role of the display name; an unknown name gives None
        /// </summary>
        public static EnuUserType getRole(string strTranslatedRole)
        {
            foreach (KeyValuePair<EnuUserType, string> entry in m_mapNames)
            {
                if (entry.Value.Equals(strTranslatedRole))
                    return entry.Key;
            }
            return EnuUserType.None;
        }

        /// <summary>
        /// Display names of the roles a user of the given role may give: a super user gives any
        /// role, an administrator any role below super user, any other user only its own role.
        /// </summary>
        public static List<string> getTranslatedRoles(EnuUserType eCurrentRole)
        {
            List<string> lRoles = new List<string>();
            foreach (KeyValuePair<EnuUserType, string> entry in m_mapNames)
            {
                if (entry.Key.Equals(EnuUserType.None))
                    continue;
                if (eCurrentRole.Equals(EnuUserType.Superuser)
                    || (eCurrentRole.Equals(EnuUserType.Administrator) && !entry.Key.Equals(EnuUserType.Superuser))
                    || entry.Key.Equals(eCurrentRole))
                {
                    lRoles.Add(entry.Value);
                }
            }
            return lRoles;
        }
    }
}
