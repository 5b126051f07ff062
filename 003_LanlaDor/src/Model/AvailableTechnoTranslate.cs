using System;

namespace LanlaDor.Model
{
    /// <summary>
    /// Name of a technology as the configuration files and the buttons that choose one carry it
    /// (its enum name), and back.
    /// </summary>
    public static class AvailableTechnoTranslate
    {
        public static string getTranslatedValue(EnuAvailableTechno eTechno)
        {
            return eTechno.ToString();
        }

        /// <summary>
        /// The technology of the name (case ignored); Unknown for any other text.
        /// </summary>
        public static EnuAvailableTechno getEnuFromString(string strTechno)
        {
            EnuAvailableTechno eTechno;
            if (!string.IsNullOrEmpty(strTechno) && Enum.TryParse(strTechno.Trim(), true, out eTechno) && Enum.IsDefined(typeof(EnuAvailableTechno), eTechno))
                return eTechno;
            return EnuAvailableTechno.Unknown;
        }
    }
}
