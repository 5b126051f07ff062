namespace SyvoMex.Model.Users
{
    /// <summary>
    /// User with the profile details: gender, corporation, e-mail and address
    /// </summary>
    public class ExtendedUser : UserBase
    {
        /// <summary>
        /// Every profile field starts as an empty string, so it is not null unless a caller assigns
        /// null.
        /// </summary>
        public string StrGender { get; set; } = string.Empty;

        public string StrCorporation { get; set; } = string.Empty;

        public string StrEmail { get; set; } = string.Empty;

        public string StrAdress { get; set; } = string.Empty;

        public string StrZipcode { get; set; } = string.Empty;

        public string StrCity { get; set; } = string.Empty;

        public string StrCountry { get; set; } = string.Empty;

        /// <summary>
        /// Takes every value of the given user, password included
        /// </summary>
        public void clone(ExtendedUser user)
        {
            // The password is assigned after copyFrom, so the given user's password is the final
            // value whatever the base copy does with it.
            copyFrom(user);
            StrUserPassword = user.StrUserPassword;
        }

        protected override void copyFrom(UserBase user)
        {
            base.copyFrom(user);
            // If the given user is a plain UserBase, only the base values are taken and the
            // profile fields keep their current values.
            ExtendedUser extended = user as ExtendedUser;
            if (extended != null)
            {
                StrGender = extended.StrGender;
                StrCorporation = extended.StrCorporation;
                StrEmail = extended.StrEmail;
                StrAdress = extended.StrAdress;
                StrZipcode = extended.StrZipcode;
                StrCity = extended.StrCity;
                StrCountry = extended.StrCountry;
            }
        }
    }
}
