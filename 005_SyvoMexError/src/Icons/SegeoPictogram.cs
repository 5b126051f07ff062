namespace SyvoMex.Icons
{
    /// <summary>
    /// Pictogram of the Segoe MDL2 Assets font: its text is the glyph to show in a label or a button
    /// using that font. Names with no known glyph show the default glyph.
    /// </summary>
    public class SegeoPictogram
    {
        /// <summary>
        /// Glyph shown for a name whose code point is not known
        /// </summary>
        private const string STR_DEFAULT_GLYPH = "\uE9CE";

        /// <summary>
        /// Each name holds the text of its glyph in the Segoe MDL2 Assets font. The text only shows
        /// as that glyph in a control using that font.
        /// </summary>
        public static readonly SegeoPictogram Accept = new SegeoPictogram("\uE8FB");
        public static readonly SegeoPictogram Add = new SegeoPictogram("\uE710");
        public static readonly SegeoPictogram AddFriend = new SegeoPictogram("\uE8FA");
        public static readonly SegeoPictogram AddTo = new SegeoPictogram("\uECC8");
        public static readonly SegeoPictogram Admin = new SegeoPictogram("\uE7EF");
        public static readonly SegeoPictogram AllApps = new SegeoPictogram("\uE71D");
        public static readonly SegeoPictogram Back = new SegeoPictogram("\uE72B");
        public static readonly SegeoPictogram Battery5 = new SegeoPictogram("\uE855");
        public static readonly SegeoPictogram Bluetooth = new SegeoPictogram("\uE702");
        public static readonly SegeoPictogram Camera = new SegeoPictogram("\uE722");
        public static readonly SegeoPictogram Certificate = new SegeoPictogram("\uEB95");
        public static readonly SegeoPictogram CheckList = new SegeoPictogram("\uE9D5");
        public static readonly SegeoPictogram CheckMark = new SegeoPictogram("\uE73E");
        public static readonly SegeoPictogram ChevronDown = new SegeoPictogram("\uE70D");
        public static readonly SegeoPictogram ChevronDownMed = new SegeoPictogram("\uE972");
        public static readonly SegeoPictogram ChevronUp = new SegeoPictogram("\uE70E");
        public static readonly SegeoPictogram ChevronUpMed = new SegeoPictogram("\uE971");
        public static readonly SegeoPictogram Clear = new SegeoPictogram("\uE894");
        public static readonly SegeoPictogram ClearAllInk = new SegeoPictogram("\uED62");
        public static readonly SegeoPictogram ClipboardList = new SegeoPictogram("\uF0E3");
        public static readonly SegeoPictogram Code = new SegeoPictogram("\uE943");
        public static readonly SegeoPictogram ConnectApp = new SegeoPictogram("\uED5C");
        public static readonly SegeoPictogram Contact = new SegeoPictogram("\uE77B");
        public static readonly SegeoPictogram ContactInfo = new SegeoPictogram("\uE779");
        public static readonly SegeoPictogram Copy = new SegeoPictogram("\uE8C8");
        public static readonly SegeoPictogram Crop = new SegeoPictogram("\uE7A8");
        public static readonly SegeoPictogram Delete = new SegeoPictogram("\uE74D");
        public static readonly SegeoPictogram DevUpdate = new SegeoPictogram("\uECC5");
        public static readonly SegeoPictogram Diagnostic = new SegeoPictogram("\uE9D9");
        public static readonly SegeoPictogram Document = new SegeoPictogram("\uE8A5");
        public static readonly SegeoPictogram Down = new SegeoPictogram("\uE74B");
        public static readonly SegeoPictogram Download = new SegeoPictogram("\uE896");
        public static readonly SegeoPictogram Drop = new SegeoPictogram("\uEB42");
        public static readonly SegeoPictogram EMI = new SegeoPictogram("\uE731");
        public static readonly SegeoPictogram Edit = new SegeoPictogram("\uE70F");
        public static readonly SegeoPictogram Education = new SegeoPictogram("\uE7BE");
        public static readonly SegeoPictogram EraseTool = new SegeoPictogram("\uE75C");
        public static readonly SegeoPictogram ErrorBadge = new SegeoPictogram("\uEA39");
        public static readonly SegeoPictogram ExploitProtectionSettings = new SegeoPictogram("\uF259");
        public static readonly SegeoPictogram Filter = new SegeoPictogram("\uE71C");
        /// <summary>
        /// Names built from STR_DEFAULT_GLYPH all show the same glyph, so they cannot be told apart
        /// on screen.
        /// </summary>
        public static readonly SegeoPictogram Flow = new SegeoPictogram(STR_DEFAULT_GLYPH);
        public static readonly SegeoPictogram Folder = new SegeoPictogram("\uE8B7");
        public static readonly SegeoPictogram FolderOpen = new SegeoPictogram("\uE838");
        public static readonly SegeoPictogram Frigid = new SegeoPictogram("\uE9CA");
        public static readonly SegeoPictogram FullScreen = new SegeoPictogram("\uE740");
        public static readonly SegeoPictogram GoToMessage = new SegeoPictogram(STR_DEFAULT_GLYPH);
        public static readonly SegeoPictogram GridView = new SegeoPictogram("\uF0E2");
        public static readonly SegeoPictogram GripperTool = new SegeoPictogram("\uE75E");
        public static readonly SegeoPictogram GuestUser = new SegeoPictogram("\uEE57");
        public static readonly SegeoPictogram HardDrive = new SegeoPictogram("\uEDA2");
        public static readonly SegeoPictogram Heart = new SegeoPictogram("\uEB51");
        public static readonly SegeoPictogram History = new SegeoPictogram("\uE81C");
        public static readonly SegeoPictogram Home = new SegeoPictogram("\uE80F");
        public static readonly SegeoPictogram IOT = new SegeoPictogram("\uF22C");
        public static readonly SegeoPictogram Info = new SegeoPictogram("\uE946");
        public static readonly SegeoPictogram Info2 = new SegeoPictogram("\uEA1F");
        public static readonly SegeoPictogram Input = new SegeoPictogram("\uE961");
        public static readonly SegeoPictogram InternetSharing = new SegeoPictogram("\uE704");
        public static readonly SegeoPictogram LEDLight = new SegeoPictogram("\uE781");
        public static readonly SegeoPictogram Link = new SegeoPictogram("\uE71B");
        public static readonly SegeoPictogram List = new SegeoPictogram("\uEA37");
        public static readonly SegeoPictogram Lock = new SegeoPictogram("\uE72E");
        public static readonly SegeoPictogram MiracastLogoSmall = new SegeoPictogram("\uEC15");
        public static readonly SegeoPictogram MobSIMLock = new SegeoPictogram("\uE875");
        /// <summary>
        /// Same default glyph as Flow and GoToMessage.
        /// </summary>
        public static readonly SegeoPictogram MobWifiHotspot = new SegeoPictogram(STR_DEFAULT_GLYPH);
        public static readonly SegeoPictogram More = new SegeoPictogram("\uE712");
        public static readonly SegeoPictogram NetworkAdapter = new SegeoPictogram("\uEDA3");
        public static readonly SegeoPictogram NetworkTower = new SegeoPictogram("\uEC05");
        public static readonly SegeoPictogram NewFolder = new SegeoPictogram("\uE8F4");
        public static readonly SegeoPictogram Next = new SegeoPictogram("\uE893");
        public static readonly SegeoPictogram OpenFile = new SegeoPictogram("\uE8E5");
        public static readonly SegeoPictogram OpenInNewWindow = new SegeoPictogram("\uE8A7");
        public static readonly SegeoPictogram PageLeft = new SegeoPictogram("\uE760");
        public static readonly SegeoPictogram PageRight = new SegeoPictogram("\uE761");
        /// <summary>
        /// Default glyph; its look is the same as every other default name.
        /// </summary>
        public static readonly SegeoPictogram PenTips = new SegeoPictogram(STR_DEFAULT_GLYPH);
        public static readonly SegeoPictogram Permissions = new SegeoPictogram("\uE8D7");
        public static readonly SegeoPictogram Play = new SegeoPictogram("\uE768");
        public static readonly SegeoPictogram PlayerSettings = new SegeoPictogram("\uEF58");
        public static readonly SegeoPictogram PowerButton = new SegeoPictogram("\uE7E8");
        public static readonly SegeoPictogram Processing = new SegeoPictogram("\uE9F5");
        public static readonly SegeoPictogram ProvisioningPackage = new SegeoPictogram("\uE835");
        public static readonly SegeoPictogram Puzzle = new SegeoPictogram("\uEA86");
        public static readonly SegeoPictogram ReadingList = new SegeoPictogram("\uE7BC");
        public static readonly SegeoPictogram RedEye = new SegeoPictogram("\uE7B3");
        public static readonly SegeoPictogram Refresh = new SegeoPictogram("\uE72C");
        public static readonly SegeoPictogram Relationship = new SegeoPictogram("\uF003");
        public static readonly SegeoPictogram Remove = new SegeoPictogram("\uE738");
        public static readonly SegeoPictogram RemoveFrom = new SegeoPictogram("\uECC9");
        public static readonly SegeoPictogram Repair = new SegeoPictogram("\uE90F");
        public static readonly SegeoPictogram RepeatAll = new SegeoPictogram("\uE8EE");
        public static readonly SegeoPictogram ResetDrive = new SegeoPictogram("\uEBC4");
        public static readonly SegeoPictogram Rotate = new SegeoPictogram("\uE7AD");
        public static readonly SegeoPictogram Save = new SegeoPictogram("\uE74E");
        public static readonly SegeoPictogram SaveAs = new SegeoPictogram("\uE792");
        public static readonly SegeoPictogram SelectAll = new SegeoPictogram("\uE8B3");
        public static readonly SegeoPictogram Send = new SegeoPictogram("\uE724");
        /// <summary>
        /// Default glyph; the name alone decides nothing about what is drawn.
        /// </summary>
        public static readonly SegeoPictogram SetTile = new SegeoPictogram(STR_DEFAULT_GLYPH);
        public static readonly SegeoPictogram SetlockScreen = new SegeoPictogram("\uE7B5");
        public static readonly SegeoPictogram Settings = new SegeoPictogram("\uE713");
        public static readonly SegeoPictogram Shuffle = new SegeoPictogram("\uE8B1");
        public static readonly SegeoPictogram SignOut = new SegeoPictogram("\uF3B1");
        public static readonly SegeoPictogram SignalBars5 = new SegeoPictogram("\uE870");
        public static readonly SegeoPictogram SmartcardVirtual = new SegeoPictogram("\uE963");
        public static readonly SegeoPictogram StatusCircleCheckmark = new SegeoPictogram("\uF13E");
        public static readonly SegeoPictogram StatusCircleErrorX = new SegeoPictogram("\uF13D");
        public static readonly SegeoPictogram StatusCircleQuestionMark = new SegeoPictogram("\uF142");
        public static readonly SegeoPictogram Stop = new SegeoPictogram("\uE71A");
        public static readonly SegeoPictogram Streaming = new SegeoPictogram("\uE93E");
        /// <summary>
        /// Both Streetside names share the default glyph.
        /// </summary>
        public static readonly SegeoPictogram StreetsideSplitExpand = new SegeoPictogram(STR_DEFAULT_GLYPH);
        public static readonly SegeoPictogram StreetsideSplitMinimize = new SegeoPictogram(STR_DEFAULT_GLYPH);
        public static readonly SegeoPictogram StrokeErase = new SegeoPictogram("\uED60");
        public static readonly SegeoPictogram TVMonitor = new SegeoPictogram("\uE7F4");
        public static readonly SegeoPictogram Tag = new SegeoPictogram("\uE8EC");
        public static readonly SegeoPictogram Trackers = new SegeoPictogram("\uEADF");
        /// <summary>
        /// Default glyph, not a folder glyph, despite the name.
        /// </summary>
        public static readonly SegeoPictogram TreeFolderFolderOpen = new SegeoPictogram(STR_DEFAULT_GLYPH);
        public static readonly SegeoPictogram Unlock = new SegeoPictogram("\uE785");
        public static readonly SegeoPictogram Unpin = new SegeoPictogram("\uE77A");
        public static readonly SegeoPictogram Up = new SegeoPictogram("\uE74A");
        /// <summary>
        /// Default glyph as well.
        /// </summary>
        public static readonly SegeoPictogram UserAPN = new SegeoPictogram(STR_DEFAULT_GLYPH);
        public static readonly SegeoPictogram Vibrate = new SegeoPictogram("\uE877");
        public static readonly SegeoPictogram VolumeBars = new SegeoPictogram("\uEBC5");
        public static readonly SegeoPictogram Warning = new SegeoPictogram("\uE7BA");
        public static readonly SegeoPictogram Website = new SegeoPictogram("\uEB41");
        public static readonly SegeoPictogram Work = new SegeoPictogram("\uE821");

        /// <summary>
        /// Text of the glyph
        /// </summary>
        public string StrValue { get; private set; }

        /// <summary>
        /// Private, so the static fields above are the only instances. Two equal glyph texts still
        /// make two distinct instances, as with the default glyph names.
        /// </summary>
        private SegeoPictogram(string strValue)
        {
            StrValue = strValue;
        }
    }
}
