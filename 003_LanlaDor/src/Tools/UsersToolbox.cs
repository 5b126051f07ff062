/*
 * Manages user accounts stored as one folder per login under the configured users folder, with
 * passwords and roles kept in the user keystore. The readers list those folders; the profile
 * readers also deserialize each folder's profile file and fetch the password from the keystore by
 * login. createUser makes the folder and a keystore entry, deleteUsers removes both, and
 * updateUser deletes and then recreates a user that exists. existsUser checks a login against the
 * display names of the listed folders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LanlaDor.Configuration;
using LanlaDor.Model.User;
using SyvoMex.Crypto;
using SyvoMex.Log;
using SyvoMex.Model.Users;

namespace LanlaDor.Tools
{
    public class UsersToolbox
    {
        /// <summary>
        /// Returns users for display in the users management component
        /// </summary>
        /// <returns></returns>
        public static List<UserDisplayItem> getUsersForDisplay()
        {
            // A missing users folder yields an empty list rather than an error.
            List<UserDisplayItem> lReturn = new List<UserDisplayItem>();

            /*Check if user folder exists*/
            if (Directory.Exists(DmConfiguration.getInstance().StrUsersFolder))
            {
                /*User are mapped as folders*/
                foreach (string strUser in Directory.GetDirectories(DmConfiguration.getInstance().StrUsersFolder))
                {
                    UserDisplayItem item = new UserDisplayItem();
                    item.StrTargetFolder = strUser;
                    item.EUserRole = DmConfiguration.getInstance().getUserRole(item.StrDisplayName);
                    lReturn.Add(item);
                }
            }

            return lReturn;
        }

        /// <summary>
        /// Returns users profile available
        /// </summary>
        /// <returns></returns>
        public static List<ExtendedUser> getUsersProfile()
        {
            List<ExtendedUser> lReturn = new List<ExtendedUser>();

            /*Check if user folder exists*/
            if (Directory.Exists(DmConfiguration.getInstance().StrUsersFolder))
            {
                /*User are mapped as folders*/
                foreach (string strUser in Directory.GetDirectories(DmConfiguration.getInstance().StrUsersFolder))
                {
                    ExtendedUser user = new ExtendedUser();
                    bool bDes = user.deserialize(strUser + "/"
                                    + ConfigurationUser.FILE_USER_PROFILE_CONFIG);
                    user.StrUserPassword = Keystore.getPassword(DmConfiguration.getInstance().getUserKeystore(), user.StrLogin);

                    // Folders whose profile fails to load are skipped, though their keystore
                    // lookup has already run.
                    if (bDes)
                    {
                        lReturn.Add(user);
                    }
                }
            }

            return lReturn;
        }

        /// <summary>
        /// Extended user for specified login
        /// </summary>
        /// <param name="login"></param>
        /// <returns></returns>
        public static ExtendedUser getUserProfile(string login)
        {
            /*Check if user folder exists*/
            if (Directory.Exists(DmConfiguration.getInstance().StrUsersFolder))
            {
                /*User are mapped as folders*/
                foreach (string strUser in Directory.GetDirectories(DmConfiguration.getInstance().StrUsersFolder))
                {
                    ExtendedUser user = new ExtendedUser();
                    string strPath = strUser + "/" + ConfigurationUser.FILE_USER_PROFILE_CONFIG;
                    bool bDes = user.deserialize(strPath);
                    user.StrUserPassword = Keystore.getPassword(DmConfiguration.getInstance().getUserKeystore(), user.StrLogin);
                    // Returns the first folder whose profile loads and whose StrLogin equals login
                    // by exact, case-sensitive comparison.
                    if (bDes && login.Equals(user.StrLogin))
                    {
                        return user;
                    }
                }
            }

            // Null when the users folder is missing or no profile matches.
            return null;
        }
        /// <summary>
        /// Delete a user with the specified name
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public static bool deleteUsers(string user)
        {
            if (user == null)
            {
                return false;
            }
            try
            {
                // Same path that createUser builds: the users folder, then '/', then the login.
                string strTargetFolder = DmConfiguration.getInstance().StrUsersFolder + "/"
                 + user;
                if (strTargetFolder == null)
                {
                    return false;
                }
                if (strTargetFolder.Equals(string.Empty))
                {
                    return false;
                }
                /*Deleting Users*/
                if (Directory.Exists(strTargetFolder))
                {
                    // The recursive delete removes everything in the user's folder. A missing
                    // folder is not an error, and the keystore entry is still removed.
                    Directory.Delete(strTargetFolder, true);
                }

                // Once the folder step has not thrown, the result is the keystore removal's result
                // alone.
                return Keystore.deleteItem(DmConfiguration.getInstance().getUserKeystore(), user);
            }
            catch (Exception e)
            {
                // Any exception from the folder or keystore step is logged and returned as false.
                LoggerHandler.getInstance().Logger.add(new LogItem(e));
                return false;
            }
        }
        /// <summary>
        /// Create or update an user within DM2 configuration
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public static bool createUser(ExtendedUser user)
        {
            if (user == null)
            {
                return false;
            }
            try
            {
                // The folder is named after the login, which is the path deleteUsers later builds.
                string strFolder = DmConfiguration.getInstance().StrUsersFolder + "/" + user.StrLogin;
                if (!System.IO.Directory.Exists(strFolder))
                {
                    System.IO.Directory.CreateDirectory(strFolder);
                    // Checked again so that a folder which still does not exist fails the call
                    // before the keystore step.
                    if (!System.IO.Directory.Exists(strFolder))
                    {
                        return false;
                    }
                }

                // Nothing here writes the profile file that getUsersProfile deserializes; only the
                // folder and the keystore entry are created.
                if (!Keystore.addItem(DmConfiguration.getInstance().getUserKeystore(), user.StrLogin, user.StrUserPassword, user.ERole))
                {
                    return false;
                }
                return true;
            }
            catch
            {
                // Exceptions are returned as false without logging, unlike in deleteUsers.
                return false;
            }
        }
        /// <summary>
        /// Update user, create it if it does not exist
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public static bool updateUser(ExtendedUser user)
        {
            // An existing user is replaced by deleting its folder and keystore entry and then
            // creating both again, so files in the folder are removed. If the delete fails,
            // nothing is created.
            if (!existsUser(user))
            {
                return UsersToolbox.createUser(user);
            }
            if (UsersToolbox.deleteUsers(user.StrLogin))
            {
                return UsersToolbox.createUser(user);
            }
            return false;
        }
        /// <summary>
        /// Returns true is user exists
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public static bool existsUser(ExtendedUser user)
        {
            // The cast selects the UserBase overload; without it this call would resolve to itself
            // and recurse.
            return existsUser((UserBase)user);
        }
        public static bool existsUser(UserBase user)
        {
            return existsUser(user.StrLogin);
        }
        public static bool existsUser(string userLogin)
        {
            bool bReturn = false;
            try
            {
                // Rescans the users folder on every call and compares display names exactly.
                foreach (UserDisplayItem buffer in getUsersForDisplay())
                {
                    if (buffer.StrDisplayName.Equals(userLogin))
                    {
                        bReturn = true;
                        break;
                    }
                }
            }
            catch
            {
                // A failure during the scan reads as "does not exist", which sends updateUser down
                // the create path.
                return false;
            }
            return bReturn;
        }
    }
}
