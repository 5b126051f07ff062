using System.Collections.Generic;

namespace LanlaDor.Model.User
{
    /// <summary>
    /// Genders a user's profile offers, in the language of the interface; the chosen text is
    /// stored in the profile (ExtendedUser.StrGender).
    /// </summary>
    public static class EnuGender
    {
        public static List<string> Localized
        {
            get
            {
                return new List<string>
                {
                    Properties.Resources.EnuGender_Male,
                    Properties.Resources.EnuGender_Female,
                    Properties.Resources.EnuGender_Other
                };
            }
        }
    }
}
