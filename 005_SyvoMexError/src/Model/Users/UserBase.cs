using System;
using System.Xml.Serialization;
using SyvoMex.Crypto;

namespace SyvoMex.Model.Users
{
    /// <summary>
    /// User of the applications: login, name and role. The password and the role are held in
    /// memory only, the keystore keeps them.
    /// </summary>
    public class UserBase
    {
        /// <summary>
        /// Login
        /// </summary>
        public string StrLogin { get; set; } = string.Empty;

        /// <summary>
        /// Password, never written to the profile file
        /// </summary>
        [XmlIgnore]
        public string StrUserPassword { get; set; } = string.Empty;

        /// <summary>
        /// First name
        /// </summary>
        public string StrFirstName { get; set; } = string.Empty;

        /// <summary>
        /// Last name
        /// </summary>
        public string StrLastName { get; set; } = string.Empty;

        /// <summary>
        /// Role, never written to the profile file
        /// </summary>
        [XmlIgnore]
        public EnuUserType ERole { get; set; } = EnuUserType.None;

        public UserBase()
        {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public UserBase(UserBase user)
        {
            StrLogin = user.StrLogin;
            StrUserPassword = user.StrUserPassword;
            StrFirstName = user.StrFirstName;
            StrLastName = user.StrLastName;
            ERole = user.ERole;
        }

        /// <summary>
        /// Writes the user to the given XML file; a password it holds goes to the user keystore
        /// when that holds the login
        /// </summary>
        /// <returns>true when written</returns>
        public bool serialize(string strFilePath)
        {
            if (!string.IsNullOrEmpty(StrUserPassword) && Keystore.StrUserKeystorePath != null)
                Keystore.updatePassword(Keystore.StrUserKeystorePath, StrLogin, StrUserPassword);
            return XmlFileTools.write(this, strFilePath);
        }

        /// <summary>
        /// Fills the user from the given XML file and its role from the user keystore; the password
        /// is left as it is
        /// </summary>
        /// <returns>true when read</returns>
        public bool deserialize(string strFilePath)
        {
            UserBase read = XmlFileTools.read<UserBase>(GetType(), strFilePath);
            if (read == null)
                return false;
            copyFrom(read);
            if (Keystore.StrUserKeystorePath != null)
                ERole = Keystore.getUserCredentials(Keystore.StrUserKeystorePath, StrLogin).Item2;
            return true;
        }

        /// <summary>
        /// Takes the stored values of the given user (all but the password)
        /// </summary>
        protected virtual void copyFrom(UserBase user)
        {
            StrLogin = user.StrLogin;
            StrFirstName = user.StrFirstName;
            StrLastName = user.StrLastName;
            ERole = user.ERole;
        }
    }
}
