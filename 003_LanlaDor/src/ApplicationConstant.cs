
/*
 * Holds culture name strings for French (France), US English and British English as static
 * read-only fields.
 */
namespace LanlaDor
{
    public class ApplicationConstant
    {
        public static readonly string CULTURE_FR_FR = "fr-FR";
        public static readonly string CULTURE_EN_US = "en-US";
        public static readonly string CULTURE_EN_GB = "en-GB";

    }
}
