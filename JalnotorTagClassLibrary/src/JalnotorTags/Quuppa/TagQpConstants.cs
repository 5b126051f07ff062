namespace JalnotorTagClassLibrary.JalnotorTags.Quuppa
{
    /// <summary>
    /// The keys of the Quuppa parameters in the configuration forms and production files.
    /// </summary>
    public class TagQpConstants
    {
        public const string KEY_TAG_QP_ACC_EN = "qp_acc_en";
        public const string KEY_TAG_QP_ACC_TH = "qp_acc_th";
        public const string KEY_TAG_QP_ENABLE = "qp_enable";
        public const string KEY_TAG_QP_MAC_ADD = "qp_mac_add";
        public const string KEY_TAG_QP_MOV_LAT = "qp_mov_lat";
        public const string KEY_TAG_QP_NAME = "qp_name";
        public const string KEY_TAG_QP_STORAGE_LS = "qp_storage_ls";
    }
}
