namespace JalnotorTagClassLibrary.JalnotorTags
{
    /// <summary>
    /// The role a tag takes in its network.
    /// </summary>
    public enum EnuTagRole
    {
        /// <summary>
        /// Unknown is 0, so a default role is Unknown. The other roles are numbered from 1 in the
        /// order listed, so inserting or moving a role renumbers every role after it.
        /// </summary>
        Unknown = 0,
        Anchor,
        Blind,
        WleAnchor,
        WleBlind,
        WleMobileAnchor,
        WleTag,
        ElasonBlind,
        ElasonButtonActivatedBlind,
        ElasonClockedBlind,
        ElasonDeepSleepingBlind,
        ElasonDeepSleepingMotionBlind,
        ElasonMobilePoweredBlind,
        ElasonMotionTag,
        ElasonTag,
        TAG_WLE_ELASON_SENSOR_T,
        TAG_WLE_ELASON_SENSOR_T_30M_LOCAL,
        TAG_WLE_ELASON_SENSOR_T_TOUCH,
        TAG_WLE_ELASON_SENSOR_RH,
        TAG_WLE_ELASON_SENSOR_RH_T,
        TAG_WLE_ELASON_SENSOR_RH_T_TOUCH_I,
        TAG_WLE_ELASON_SENSOR_RH_T_TOUCH_U,
        TAG_WLE_ELASON_SENSOR_MOV_ANG,
        TAG_WLE_ELASON_SENSOR_MOV_DI
    }
}
