namespace JalnotorTagClassLibrary.JalnotorTags.Common
{
    /// <summary>
    /// The keys of the parameters every technology has, in the forms and production files.
    /// </summary>
    public class TagCommonConstants
    {
        public const string KEY_TAG_COMMON_CARD_ID = "common_card_id";
        public const string KEY_TAG_COMMON_PACK = "common_pack";
        public const string KEY_TAG_COMMON_PASSWORD = "common_password";
    }
}
