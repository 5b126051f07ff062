using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using SyvoMex.Model.Users;

namespace SyvoMex.Crypto
{
    /// <summary>
    /// Store of the user credentials : one entry per login with its password and its role, in a keystore file.
    /// Passwords are ciphered with the data protection of the current operating system user.
    /// The administrator login and password are settings of the application (appSettings keys
    /// AdministratorUserLogin and AdministratorUserPassword); without them there is no administrator login.
    /// </summary>
    public static class Keystore
    {
        private const string KEY_ADMINISTRATOR_LOGIN = "AdministratorUserLogin";
        private const string KEY_ADMINISTRATOR_PASSWORD = "AdministratorUserPassword";
        private const string KEY_USER_KEYSTORE_PATH = "UserKeystorePath";
        private const string STR_DEFAULT_KEYSTORE_FILE = "users.keystore";
        private const char SEPARATOR = '\t';

        private static readonly object s_oLock = new object();

        /// <summary>
        /// Keystore of the program's users, in which a saved user keeps its password and from which
        /// a read user takes its role (UserBase serialize and deserialize); none when null
        /// </summary>
        public static string StrUserKeystorePath { get; set; }

        /// <summary>
        /// Login of the administrator, null when it is not set
        /// </summary>
        public static string getAdministratorUserLogin()
        {
            return ConfigurationManager.AppSettings[KEY_ADMINISTRATOR_LOGIN];
        }

        /// <summary>
        /// Password of the administrator, null when it is not set
        /// </summary>
        public static string getAdministratorUserPassword()
        {
            return ConfigurationManager.AppSettings[KEY_ADMINISTRATOR_PASSWORD];
        }

        /// <summary>
        /// Password stored for a login
        /// </summary>
        /// <returns>the password, or an empty string when the login is not stored</returns>
        public static string getPassword(string strKeystorePath, string strLogin)
        {
            return getUserCredentials(strKeystorePath, strLogin).Item1;
        }

        /// <summary>
        /// Password and role stored for a login
        /// </summary>
        /// <returns>the password and the role, or an empty password and the default role when the login is not stored</returns>
        public static Tuple<string, EnuUserType> getUserCredentials(string strKeystorePath, string strLogin)
        {
            lock (s_oLock)
            {
                string[] entry;
                if (strLogin != null && read(strKeystorePath).TryGetValue(strLogin, out entry))
                {
                    EnuUserType eRole = (EnuUserType)Enum.Parse(typeof(EnuUserType), entry[1]);
                    return Tuple.Create(unprotect(entry[2]), eRole);
                }
                return Tuple.Create(string.Empty, default(EnuUserType));
            }
        }

        /// <summary>
        /// Password and role stored for a login in the user keystore of sign-in: the file of the
        /// appSettings key UserKeystorePath, by default users.keystore beside the program
        /// </summary>
        public static Tuple<string, EnuUserType> getSignInCredentials(string strLogin)
        {
            string strKeystorePath = ConfigurationManager.AppSettings[KEY_USER_KEYSTORE_PATH];
            if (string.IsNullOrEmpty(strKeystorePath))
                strKeystorePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, STR_DEFAULT_KEYSTORE_FILE);
            return getUserCredentials(strKeystorePath, strLogin);
        }

        /// <summary>
        /// Store the password and the role of a login, replacing the stored ones
        /// </summary>
        /// <returns>true when stored</returns>
        public static bool addItem(string strKeystorePath, string strLogin, string strPassword, EnuUserType eRole)
        {
            lock (s_oLock)
            {
                Dictionary<string, string[]> entries = read(strKeystorePath);
                entries[strLogin] = new string[] { strLogin, eRole.ToString(), protect(strPassword ?? string.Empty) };
                write(strKeystorePath, entries);
                return true;
            }
        }

        /// <summary>
        /// Store a new password for a stored login, keeping its role
        /// </summary>
        /// <returns>true when stored, false when the keystore does not hold the login</returns>
        public static bool updatePassword(string strKeystorePath, string strLogin, string strPassword)
        {
            lock (s_oLock)
            {
                Dictionary<string, string[]> entries = read(strKeystorePath);
                string[] entry;
                if (strLogin == null || !entries.TryGetValue(strLogin, out entry))
                    return false;
                entry[2] = protect(strPassword);
                write(strKeystorePath, entries);
                return true;
            }
        }

        /// <summary>
        /// Remove the entry of a login
        /// </summary>
        /// <returns>true when the keystore no longer holds the login</returns>
        public static bool deleteItem(string strKeystorePath, string strLogin)
        {
            lock (s_oLock)
            {
                Dictionary<string, string[]> entries = read(strKeystorePath);
                if (entries.Remove(strLogin))
                {
                    write(strKeystorePath, entries);
                }
                return true;
            }
        }

        private static Dictionary<string, string[]> read(string strKeystorePath)
        {
            Dictionary<string, string[]> entries = new Dictionary<string, string[]>();
            if (File.Exists(strKeystorePath))
            {
                foreach (string strLine in File.ReadAllLines(strKeystorePath))
                {
                    string[] entry = strLine.Split(SEPARATOR);
                    if (entry.Length == 3)
                    {
                        entries[entry[0]] = entry;
                    }
                }
            }
            return entries;
        }

        private static void write(string strKeystorePath, Dictionary<string, string[]> entries)
        {
            string strDirectory = Path.GetDirectoryName(Path.GetFullPath(strKeystorePath));
            Directory.CreateDirectory(strDirectory);
            List<string> lines = new List<string>();
            foreach (string[] entry in entries.Values)
            {
                lines.Add(string.Join(SEPARATOR.ToString(), entry));
            }
            File.WriteAllLines(strKeystorePath, lines, new UTF8Encoding(false));
        }

        /// <summary>
        /// Cipher a text for the current operating system user, as base 64
        /// </summary>
        internal static string protect(string strClear)
        {
            byte[] ciphered = ProtectedData.Protect(Encoding.UTF8.GetBytes(strClear), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(ciphered);
        }

        /// <summary>
        /// Clear text of a text ciphered by protect
        /// </summary>
        internal static string unprotect(string strCiphered)
        {
            byte[] clear = ProtectedData.Unprotect(Convert.FromBase64String(strCiphered), null, DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(clear);
        }
    }
}
