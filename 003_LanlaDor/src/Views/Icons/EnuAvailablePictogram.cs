/*
 * Gives each pictogram a name and an integer code point, and lets callers read that code point as
 * a number or as a one-character string. Every public static readonly field wraps one integer.
 * Value returns the number, and StrValue converts it to text that a view can display as the glyph.
 * The constructor is private, so the fields declared here are the only instances that can exist,
 * and the type works like an enum that also carries a string form. The Values iterator returns a
 * short, fixed selection of those fields in a set order. No state changes after the static fields
 * are initialized.
 */
using System.Collections.Generic;

namespace LanlaDor.Views.Icons
{
	/// <summary>
	/// This is a class with named static instances rather than a C# enum, so each member can expose
	/// StrValue directly. Equals and GetHashCode are not overridden, so comparisons use reference
	/// identity. Because each field is created exactly once and the constructor is private,
	/// comparing two fields with == behaves like comparing enum members. The class is not sealed,
	/// but a subclass declared outside it has no accessible constructor to call, so it cannot
	/// compile.
	/// </summary>
	public class EnuAvailablePictogram
	{
		/// <summary>
		/// This is the Unicode code point behind the pictogram, set once in the constructor. The
		/// declared literals range from 59138 to 63262. All of them are below 65536 and above the
		/// surrogate range 55296–57343, so each one converts to exactly one UTF-16 char.
		/// </summary>
		private readonly int value;

		/// <summary>
		/// The constructor is private so that the static fields below make up the complete set of
		/// instances. It does not validate the number, so the range guarantee on value depends only
		/// on the literals written in those field initializers.
		/// </summary>
		private EnuAvailablePictogram(int _value)
		{
			// The value is stored exactly as passed. Because the field is readonly, no member can
			// change it later, so StrValue and Value return the same result on every call for a
			// given instance.
			value = _value;
		}

		/// <summary>
		/// This is the code point as text, ready to assign to a text property. The glyph that
		/// appears depends on the font the displaying element uses, which this class does not set.
		/// </summary>
		public string StrValue
		{
			get
			{
				return char.ConvertFromUtf32(value);
			}
		}

		/// <summary>
		/// This is the raw numeric code point. Use it to compare pictograms by value or to store
		/// one without going through its string form.
		/// </summary>
		public int Value
		{
			get
			{
				// The stored integer is returned unchanged. For example, Home gives 59407 here,
				// and its StrValue is the single character with that code point.
				return value;
			}
		}

		//Icon resource to filter on the symbol icons list
		public static readonly EnuAvailablePictogram Bluetooth = new EnuAvailablePictogram(59138);
		/// <summary>
		/// The static initializer creates these fields once, in the order they are written, before
		/// any of them can be read from outside. Because they are readonly, no code can replace a
		/// reference afterwards, so every caller that names a field gets the same object.
		/// </summary>
		public static readonly EnuAvailablePictogram InternetSharing = new EnuAvailablePictogram(59140);
		public static readonly EnuAvailablePictogram MapPin = new EnuAvailablePictogram(59143);
		public static readonly EnuAvailablePictogram ChevronDown = new EnuAvailablePictogram(59149);
		public static readonly EnuAvailablePictogram ChevronUp = new EnuAvailablePictogram(59150);
		public static readonly EnuAvailablePictogram Edit = new EnuAvailablePictogram(59151);
		public static readonly EnuAvailablePictogram Add = new EnuAvailablePictogram(59152);
		public static readonly EnuAvailablePictogram Cancel = new EnuAvailablePictogram(59153);
		public static readonly EnuAvailablePictogram Settings = new EnuAvailablePictogram(59155);
		public static readonly EnuAvailablePictogram Pin = new EnuAvailablePictogram(59160);
		public static readonly EnuAvailablePictogram Stop = new EnuAvailablePictogram(59162);
		public static readonly EnuAvailablePictogram Link = new EnuAvailablePictogram(59163);
		public static readonly EnuAvailablePictogram Filter = new EnuAvailablePictogram(59164);
		public static readonly EnuAvailablePictogram Search = new EnuAvailablePictogram(59169);
		public static readonly EnuAvailablePictogram Camera = new EnuAvailablePictogram(59170);
		public static readonly EnuAvailablePictogram Forward = new EnuAvailablePictogram(59178);
		public static readonly EnuAvailablePictogram Back = new EnuAvailablePictogram(59179);
		public static readonly EnuAvailablePictogram Refresh = new EnuAvailablePictogram(59180);
		public static readonly EnuAvailablePictogram Share = new EnuAvailablePictogram(59181);
		public static readonly EnuAvailablePictogram Lock = new EnuAvailablePictogram(59182);
		public static readonly EnuAvailablePictogram Up = new EnuAvailablePictogram(59210);
		public static readonly EnuAvailablePictogram Save = new EnuAvailablePictogram(59214);
		public static readonly EnuAvailablePictogram Down = new EnuAvailablePictogram(59211);
		/// <summary>
		/// Declaration order does not follow numeric order. Save at 59214 is written before Down at
		/// 59211, and Attach at 59171 comes after both of them. Nothing in the class relies on
		/// declaration order beyond running these constructor calls, so new fields can go anywhere
		/// in the list.
		/// </summary>
		public static readonly EnuAvailablePictogram Attach = new EnuAvailablePictogram(59171);
		public static readonly EnuAvailablePictogram Send = new EnuAvailablePictogram(59172);
		public static readonly EnuAvailablePictogram SendFill = new EnuAvailablePictogram(59173);
		public static readonly EnuAvailablePictogram ReportHacked = new EnuAvailablePictogram(59184);
		public static readonly EnuAvailablePictogram EMI = new EnuAvailablePictogram(59185);
		public static readonly EnuAvailablePictogram FavoriteStar = new EnuAvailablePictogram(59188);
		/// <summary>
		/// FavoriteStar and FavoriteStarFill are one apart, at 59188 and 59189, and Heart and
		/// HeartFill follow the same pattern at 60241 and 60242. No member links an outline to its
		/// filled form, so switching between them means naming the other field explicitly.
		/// </summary>
		public static readonly EnuAvailablePictogram FavoriteStarFill = new EnuAvailablePictogram(59189);
		public static readonly EnuAvailablePictogram Remove = new EnuAvailablePictogram(59192);
		public static readonly EnuAvailablePictogram CheckMark = new EnuAvailablePictogram(59198);
		public static readonly EnuAvailablePictogram Delete = new EnuAvailablePictogram(59213);
		public static readonly EnuAvailablePictogram UpArrowShiftKey = new EnuAvailablePictogram(59218);
		public static readonly EnuAvailablePictogram Flashlight = new EnuAvailablePictogram(59220);
		public static readonly EnuAvailablePictogram RotationLock = new EnuAvailablePictogram(59221);
		public static readonly EnuAvailablePictogram EraseTool = new EnuAvailablePictogram(59228);
		public static readonly EnuAvailablePictogram PageLeft = new EnuAvailablePictogram(59232);
		public static readonly EnuAvailablePictogram PageRight = new EnuAvailablePictogram(59233);
		public static readonly EnuAvailablePictogram Volume = new EnuAvailablePictogram(59239);
		public static readonly EnuAvailablePictogram Play = new EnuAvailablePictogram(59240);
		public static readonly EnuAvailablePictogram Pause = new EnuAvailablePictogram(59241);
		public static readonly EnuAvailablePictogram ContactInfo = new EnuAvailablePictogram(59257);
		public static readonly EnuAvailablePictogram Unpin = new EnuAvailablePictogram(59258);
		public static readonly EnuAvailablePictogram Contact = new EnuAvailablePictogram(59259);
		public static readonly EnuAvailablePictogram LEDLight = new EnuAvailablePictogram(59265);
		public static readonly EnuAvailablePictogram Unlock = new EnuAvailablePictogram(59269);
		public static readonly EnuAvailablePictogram Slideshow = new EnuAvailablePictogram(59270);
		public static readonly EnuAvailablePictogram NewWindow = new EnuAvailablePictogram(59275);
		public static readonly EnuAvailablePictogram SaveLocal = new EnuAvailablePictogram(59276);
		public static readonly EnuAvailablePictogram SaveAs = new EnuAvailablePictogram(59282);
		public static readonly EnuAvailablePictogram Light = new EnuAvailablePictogram(59283);
		public static readonly EnuAvailablePictogram OpenWith = new EnuAvailablePictogram(59308);
		public static readonly EnuAvailablePictogram RedEye = new EnuAvailablePictogram(59315);
		public static readonly EnuAvailablePictogram SetlockScreen = new EnuAvailablePictogram(59317);
		public static readonly EnuAvailablePictogram MapPin2 = new EnuAvailablePictogram(59319);
		public static readonly EnuAvailablePictogram Package = new EnuAvailablePictogram(59320);
		public static readonly EnuAvailablePictogram Education = new EnuAvailablePictogram(59326);
		public static readonly EnuAvailablePictogram TaskView = new EnuAvailablePictogram(59332);
		public static readonly EnuAvailablePictogram Highlight = new EnuAvailablePictogram(59366);
		public static readonly EnuAvailablePictogram PowerButton = new EnuAvailablePictogram(59368);
		public static readonly EnuAvailablePictogram Admin = new EnuAvailablePictogram(59375);
		public static readonly EnuAvailablePictogram TVMonitor = new EnuAvailablePictogram(59380);
		public static readonly EnuAvailablePictogram Home = new EnuAvailablePictogram(59407);
		public static readonly EnuAvailablePictogram StopPoint = new EnuAvailablePictogram(59418);
		public static readonly EnuAvailablePictogram History = new EnuAvailablePictogram(59420);
		public static readonly EnuAvailablePictogram Construction = new EnuAvailablePictogram(59426);
		public static readonly EnuAvailablePictogram Recent = new EnuAvailablePictogram(59427);
		public static readonly EnuAvailablePictogram DownloadMap = new EnuAvailablePictogram(59430);
		public static readonly EnuAvailablePictogram ProvisioningPackage = new EnuAvailablePictogram(59445);
		public static readonly EnuAvailablePictogram AddRemoteDevice = new EnuAvailablePictogram(59446);
		public static readonly EnuAvailablePictogram FolderOpen = new EnuAvailablePictogram(59448);
		public static readonly EnuAvailablePictogram Ethernet = new EnuAvailablePictogram(59449);
		/// <summary>
		/// Pin at 59160, Pinned at 59456, PinFill at 59457 and PinnedFill at 59458 are four
		/// separate instances with different values. Pin == PinFill is false, and a caller that
		/// toggles between these states must choose the field itself.
		/// </summary>
		public static readonly EnuAvailablePictogram Pinned = new EnuAvailablePictogram(59456);
		public static readonly EnuAvailablePictogram PinFill = new EnuAvailablePictogram(59457);
		public static readonly EnuAvailablePictogram PinnedFill = new EnuAvailablePictogram(59458);
		/// <summary>
		/// Battery0 through Battery9 take consecutive values from 59472 to 59481, so level n from 0
		/// to 9 corresponds to 59472 + n. For example, Battery6 is 59472 + 6 = 59478. The class
		/// offers no lookup by number, so code that works out a level must select the matching
		/// field itself or compare against Value.
		/// </summary>
		public static readonly EnuAvailablePictogram Battery0 = new EnuAvailablePictogram(59472);
		public static readonly EnuAvailablePictogram Battery1 = new EnuAvailablePictogram(59473);
		public static readonly EnuAvailablePictogram Battery2 = new EnuAvailablePictogram(59474);
		public static readonly EnuAvailablePictogram Battery3 = new EnuAvailablePictogram(59475);
		public static readonly EnuAvailablePictogram Battery4 = new EnuAvailablePictogram(59476);
		public static readonly EnuAvailablePictogram Battery5 = new EnuAvailablePictogram(59477);
		public static readonly EnuAvailablePictogram Battery6 = new EnuAvailablePictogram(59478);
		public static readonly EnuAvailablePictogram Battery7 = new EnuAvailablePictogram(59479);
		public static readonly EnuAvailablePictogram Battery8 = new EnuAvailablePictogram(59480);
		public static readonly EnuAvailablePictogram Battery9 = new EnuAvailablePictogram(59481);
		public static readonly EnuAvailablePictogram MobSIMLock = new EnuAvailablePictogram(59509);
		public static readonly EnuAvailablePictogram MobSIMMissing = new EnuAvailablePictogram(59510);
		public static readonly EnuAvailablePictogram Vibrate = new EnuAvailablePictogram(59511);
		public static readonly EnuAvailablePictogram Previous = new EnuAvailablePictogram(59538);
		public static readonly EnuAvailablePictogram Next = new EnuAvailablePictogram(59539);
		public static readonly EnuAvailablePictogram Download = new EnuAvailablePictogram(59542);
		public static readonly EnuAvailablePictogram Upload = new EnuAvailablePictogram(59544);
		public static readonly EnuAvailablePictogram RotateCamera = new EnuAvailablePictogram(59550);
		public static readonly EnuAvailablePictogram ClosePane = new EnuAvailablePictogram(59551);
		public static readonly EnuAvailablePictogram OpenPane = new EnuAvailablePictogram(59552);
		public static readonly EnuAvailablePictogram PreviewLink = new EnuAvailablePictogram(59553);
		public static readonly EnuAvailablePictogram AttachCamera = new EnuAvailablePictogram(59554);
		public static readonly EnuAvailablePictogram Document = new EnuAvailablePictogram(59557);
		public static readonly EnuAvailablePictogram ProtectedDocument = new EnuAvailablePictogram(59558);
		public static readonly EnuAvailablePictogram OpenInNewWindow = new EnuAvailablePictogram(59559);
		public static readonly EnuAvailablePictogram Shuffle = new EnuAvailablePictogram(59569);
		public static readonly EnuAvailablePictogram SelectAll = new EnuAvailablePictogram(59571);
		public static readonly EnuAvailablePictogram Folder = new EnuAvailablePictogram(59575);
		public static readonly EnuAvailablePictogram Copy = new EnuAvailablePictogram(59592);
		public static readonly EnuAvailablePictogram ContactPresence = new EnuAvailablePictogram(59599);
		public static readonly EnuAvailablePictogram Contact2 = new EnuAvailablePictogram(59604);
		public static readonly EnuAvailablePictogram Permissions = new EnuAvailablePictogram(59607);
		public static readonly EnuAvailablePictogram OpenLocal = new EnuAvailablePictogram(59610);
		public static readonly EnuAvailablePictogram OpenFile = new EnuAvailablePictogram(59621);
		public static readonly EnuAvailablePictogram ClearSelection = new EnuAvailablePictogram(59622);
		public static readonly EnuAvailablePictogram FontDecrease = new EnuAvailablePictogram(59623);
		public static readonly EnuAvailablePictogram FontIncrease = new EnuAvailablePictogram(59624);
		public static readonly EnuAvailablePictogram FontSize = new EnuAvailablePictogram(59625);
		public static readonly EnuAvailablePictogram CellPhone = new EnuAvailablePictogram(59626);
		public static readonly EnuAvailablePictogram Reshare = new EnuAvailablePictogram(59627);
		public static readonly EnuAvailablePictogram Tag = new EnuAvailablePictogram(59628);
		public static readonly EnuAvailablePictogram RepeatOne = new EnuAvailablePictogram(59629);
		public static readonly EnuAvailablePictogram RepeatAll = new EnuAvailablePictogram(59630);
		public static readonly EnuAvailablePictogram Calculator = new EnuAvailablePictogram(59631);
		public static readonly EnuAvailablePictogram Directions = new EnuAvailablePictogram(59632);
		public static readonly EnuAvailablePictogram Library = new EnuAvailablePictogram(59633);
		public static readonly EnuAvailablePictogram ChatBubbles = new EnuAvailablePictogram(59634);
		public static readonly EnuAvailablePictogram PostUpdate = new EnuAvailablePictogram(59635);
		public static readonly EnuAvailablePictogram NewFolder = new EnuAvailablePictogram(59636);
		public static readonly EnuAvailablePictogram BlockContact = new EnuAvailablePictogram(59640);
		public static readonly EnuAvailablePictogram AddFriend = new EnuAvailablePictogram(59642);
		public static readonly EnuAvailablePictogram Accept = new EnuAvailablePictogram(59643);
		/// <summary>
		/// This value, 60427, is far above its neighbours, which sit around 59643 to 59650. A
		/// field's position in the list says nothing about its code point, so read Value rather
		/// than infer the number from placement.
		/// </summary>
		public static readonly EnuAvailablePictogram BuildingEnergy = new EnuAvailablePictogram(60427);
		public static readonly EnuAvailablePictogram Group = new EnuAvailablePictogram(59650);
		public static readonly EnuAvailablePictogram Stopwatch = new EnuAvailablePictogram(59670);
		public static readonly EnuAvailablePictogram Photo = new EnuAvailablePictogram(59675);
		public static readonly EnuAvailablePictogram Streaming = new EnuAvailablePictogram(59710);
		public static readonly EnuAvailablePictogram Code = new EnuAvailablePictogram(59715);
		public static readonly EnuAvailablePictogram Info = new EnuAvailablePictogram(59718);
		public static readonly EnuAvailablePictogram Component = new EnuAvailablePictogram(59728);
		public static readonly EnuAvailablePictogram DMC = new EnuAvailablePictogram(59729);
		public static readonly EnuAvailablePictogram Dock = new EnuAvailablePictogram(59730);
		public static readonly EnuAvailablePictogram MultimediaDMS = new EnuAvailablePictogram(59731);
		public static readonly EnuAvailablePictogram MultimediaDVR = new EnuAvailablePictogram(59732);
		public static readonly EnuAvailablePictogram MultimediaPMP = new EnuAvailablePictogram(59733);
		public static readonly EnuAvailablePictogram PrintfaxPrinterFile = new EnuAvailablePictogram(59734);
		public static readonly EnuAvailablePictogram Sensor = new EnuAvailablePictogram(59735);
		public static readonly EnuAvailablePictogram StorageOptical = new EnuAvailablePictogram(59736);
		public static readonly EnuAvailablePictogram Input = new EnuAvailablePictogram(59745);
		/// <summary>
		/// The Small chevrons run up, down, left, right on consecutive values 59757 to 59760. The
		/// Med chevrons repeat that order on 59761 to 59764. These are all separate from ChevronUp
		/// and ChevronDown at 59150 and 59149.
		/// </summary>
		public static readonly EnuAvailablePictogram ChevronUpSmall = new EnuAvailablePictogram(59757);
		public static readonly EnuAvailablePictogram ChevronDownSmall = new EnuAvailablePictogram(59758);
		public static readonly EnuAvailablePictogram ChevronLeftSmall = new EnuAvailablePictogram(59759);
		public static readonly EnuAvailablePictogram ChevronRightSmall = new EnuAvailablePictogram(59760);
		public static readonly EnuAvailablePictogram ChevronUpMed = new EnuAvailablePictogram(59761);
		public static readonly EnuAvailablePictogram ChevronDownMed = new EnuAvailablePictogram(59762);
		public static readonly EnuAvailablePictogram ChevronLeftMed = new EnuAvailablePictogram(59763);
		public static readonly EnuAvailablePictogram ChevronRightMed = new EnuAvailablePictogram(59764);
		/// <summary>
		/// Volume0 to Volume3 follow the same stepping pattern as the battery levels, 59794 + n for
		/// n from 0 to 3. BatteryUnknown comes right after them at 59798, so it does not belong to
		/// the numbered volume series.
		/// </summary>
		public static readonly EnuAvailablePictogram Volume0 = new EnuAvailablePictogram(59794);
		public static readonly EnuAvailablePictogram Volume1 = new EnuAvailablePictogram(59795);
		public static readonly EnuAvailablePictogram Volume2 = new EnuAvailablePictogram(59796);
		public static readonly EnuAvailablePictogram Volume3 = new EnuAvailablePictogram(59797);
		public static readonly EnuAvailablePictogram BatteryUnknown = new EnuAvailablePictogram(59798);
		public static readonly EnuAvailablePictogram Frigid = new EnuAvailablePictogram(59850);
		public static readonly EnuAvailablePictogram Unknown = new EnuAvailablePictogram(59854);
		public static readonly EnuAvailablePictogram AreaChart = new EnuAvailablePictogram(59858);
		public static readonly EnuAvailablePictogram CheckList = new EnuAvailablePictogram(59861);
		public static readonly EnuAvailablePictogram Diagnostic = new EnuAvailablePictogram(59865);
		public static readonly EnuAvailablePictogram Equalizer = new EnuAvailablePictogram(59881);
		public static readonly EnuAvailablePictogram Process = new EnuAvailablePictogram(59891);
		public static readonly EnuAvailablePictogram Processing = new EnuAvailablePictogram(59893);
		/// <summary>
		/// Info2 holds 59935 and is a separate instance from Info at 59718. Info2 == Info is false,
		/// and Values returns only Info.
		/// </summary>
		public static readonly EnuAvailablePictogram Info2 = new EnuAvailablePictogram(59935);
		public static readonly EnuAvailablePictogram SaveCopy = new EnuAvailablePictogram(59957);
		public static readonly EnuAvailablePictogram ContactInfoMirrored = new EnuAvailablePictogram(59978);
		public static readonly EnuAvailablePictogram Website = new EnuAvailablePictogram(60225);
		public static readonly EnuAvailablePictogram Heart = new EnuAvailablePictogram(60241);
		public static readonly EnuAvailablePictogram HeartFill = new EnuAvailablePictogram(60242);
		public static readonly EnuAvailablePictogram OpenPaneMirrored = new EnuAvailablePictogram(59995);
		public static readonly EnuAvailablePictogram OpenWithMirrored = new EnuAvailablePictogram(59996);
		public static readonly EnuAvailablePictogram Puzzle = new EnuAvailablePictogram(60038);
		public static readonly EnuAvailablePictogram HeartBroken = new EnuAvailablePictogram(60050);
		public static readonly EnuAvailablePictogram Drop = new EnuAvailablePictogram(60226);
		public static readonly EnuAvailablePictogram VolumeBars = new EnuAvailablePictogram(60357);
		public static readonly EnuAvailablePictogram EditMirrored = new EnuAvailablePictogram(60286);
		public static readonly EnuAvailablePictogram Certificat = new EnuAvailablePictogram(60309);
		public static readonly EnuAvailablePictogram NetworkTower = new EnuAvailablePictogram(60421);
		public static readonly EnuAvailablePictogram MiracastLogoSmall = new EnuAvailablePictogram(60437);
		public static readonly EnuAvailablePictogram MyNetwork = new EnuAvailablePictogram(60455);
		public static readonly EnuAvailablePictogram DateTime = new EnuAvailablePictogram(60562);
		public static readonly EnuAvailablePictogram AddTo = new EnuAvailablePictogram(60616);
		public static readonly EnuAvailablePictogram RemoveFrom = new EnuAvailablePictogram(60617);
		/// <summary>
		/// RadioBtnOff and RadioBtnOn sit at 60618 and 60619, with RadioBullet2 next at 60620. As
		/// with the filled and outline pairs, no member converts one state into the other.
		/// </summary>
		public static readonly EnuAvailablePictogram RadioBtnOff = new EnuAvailablePictogram(60618);
		public static readonly EnuAvailablePictogram RadioBtnOn = new EnuAvailablePictogram(60619);
		public static readonly EnuAvailablePictogram RadioBullet2 = new EnuAvailablePictogram(60620);
		public static readonly EnuAvailablePictogram TreeFolderFolderOpen = new EnuAvailablePictogram(60739);
		public static readonly EnuAvailablePictogram TreeFolderFolderOpenFill = new EnuAvailablePictogram(60740);
		public static readonly EnuAvailablePictogram ClearAllInk = new EnuAvailablePictogram(60770);
		public static readonly EnuAvailablePictogram HardDrive = new EnuAvailablePictogram(60834);
		public static readonly EnuAvailablePictogram NetworkAdapter = new EnuAvailablePictogram(60835);
		public static readonly EnuAvailablePictogram Touchscreen = new EnuAvailablePictogram(60836);
		public static readonly EnuAvailablePictogram NetworkPrinter = new EnuAvailablePictogram(60837);
		public static readonly EnuAvailablePictogram CloudPrinter = new EnuAvailablePictogram(60838);
		public static readonly EnuAvailablePictogram KeyboardShortcut = new EnuAvailablePictogram(60839);
		public static readonly EnuAvailablePictogram BrushSize = new EnuAvailablePictogram(60840);
		public static readonly EnuAvailablePictogram NarratorForward = new EnuAvailablePictogram(60841);
		public static readonly EnuAvailablePictogram NarratorForwardMirrored = new EnuAvailablePictogram(60842);
		/// <summary>
		/// The Badge12 fields occupy 60843 to 60847, one apart, in the order Sync, Ringer,
		/// Asterisk, Error, CircleRing.
		/// </summary>
		public static readonly EnuAvailablePictogram SyncBadge12 = new EnuAvailablePictogram(60843);
		public static readonly EnuAvailablePictogram RingerBadge12 = new EnuAvailablePictogram(60844);
		public static readonly EnuAvailablePictogram AsteriskBadge12 = new EnuAvailablePictogram(60845);
		public static readonly EnuAvailablePictogram ErrorBadge12 = new EnuAvailablePictogram(60846);
		public static readonly EnuAvailablePictogram CircleRingBadge12 = new EnuAvailablePictogram(60847);
		public static readonly EnuAvailablePictogram ConnectApp = new EnuAvailablePictogram(60764);
		public static readonly EnuAvailablePictogram Export = new EnuAvailablePictogram(60897);
		public static readonly EnuAvailablePictogram ExportMirrored = new EnuAvailablePictogram(60898);
		public static readonly EnuAvailablePictogram ButtonMenu = new EnuAvailablePictogram(60899);
		public static readonly EnuAvailablePictogram GuestUser = new EnuAvailablePictogram(61015);
		public static readonly EnuAvailablePictogram SettingsBattery = new EnuAvailablePictogram(61027);
		public static readonly EnuAvailablePictogram Eyedropper = new EnuAvailablePictogram(61244);
		public static readonly EnuAvailablePictogram PlayerSettings = new EnuAvailablePictogram(61272);
		public static readonly EnuAvailablePictogram Flux = new EnuAvailablePictogram(61328);
		public static readonly EnuAvailablePictogram Touchpad = new EnuAvailablePictogram(61349);
		public static readonly EnuAvailablePictogram Speech = new EnuAvailablePictogram(61353);
		public static readonly EnuAvailablePictogram KnowledgeArticle = new EnuAvailablePictogram(61440);
		public static readonly EnuAvailablePictogram Relationship = new EnuAvailablePictogram(61443);
		public static readonly EnuAvailablePictogram DefaultAPN = new EnuAvailablePictogram(61568);
		public static readonly EnuAvailablePictogram BlueLight = new EnuAvailablePictogram(61580);
		public static readonly EnuAvailablePictogram GridView = new EnuAvailablePictogram(61666);
		public static readonly EnuAvailablePictogram ClipboardList = new EnuAvailablePictogram(61667);
		public static readonly EnuAvailablePictogram ClipboardListMirrored = new EnuAvailablePictogram(61668);
		/// <summary>
		/// SpatialVolume0 to SpatialVolume3 run from 61675 to 61678, one apart, like the other
		/// numbered level series in this class.
		/// </summary>
		public static readonly EnuAvailablePictogram SpatialVolume0 = new EnuAvailablePictogram(61675);
		public static readonly EnuAvailablePictogram SpatialVolume1 = new EnuAvailablePictogram(61676);
		public static readonly EnuAvailablePictogram SpatialVolume2 = new EnuAvailablePictogram(61677);
		public static readonly EnuAvailablePictogram SpatialVolume3 = new EnuAvailablePictogram(61678);
		public static readonly EnuAvailablePictogram StatusTriangleExclamation = new EnuAvailablePictogram(61755);
		public static readonly EnuAvailablePictogram StatusCircleExclamation = new EnuAvailablePictogram(61756);
		public static readonly EnuAvailablePictogram StatusCircleErrorX = new EnuAvailablePictogram(61757);
		public static readonly EnuAvailablePictogram StatusCircleCheckmark = new EnuAvailablePictogram(61758);
		/// <summary>
		/// StatusCircleBlock at 61760 is written before StatusCircleInfo at 61759. As elsewhere,
		/// declaration order does not affect either value.
		/// </summary>
		public static readonly EnuAvailablePictogram StatusCircleBlock = new EnuAvailablePictogram(61760);
		public static readonly EnuAvailablePictogram StatusCircleInfo = new EnuAvailablePictogram(61759);
		public static readonly EnuAvailablePictogram StatusCircleQuestionMark = new EnuAvailablePictogram(61762);
		public static readonly EnuAvailablePictogram EyeGaze = new EnuAvailablePictogram(61853);
		public static readonly EnuAvailablePictogram ChromeSwitch = new EnuAvailablePictogram(61899);
		public static readonly EnuAvailablePictogram ChromeSwitchContast = new EnuAvailablePictogram(61900);
		public static readonly EnuAvailablePictogram IOT = new EnuAvailablePictogram(61996);
		public static readonly EnuAvailablePictogram ExploitProtectionSettings = new EnuAvailablePictogram(62041);
		public static readonly EnuAvailablePictogram Bullseye = new EnuAvailablePictogram(62066);
		public static readonly EnuAvailablePictogram NetworkOffline = new EnuAvailablePictogram(62340);
		public static readonly EnuAvailablePictogram NetworkConnected = new EnuAvailablePictogram(62341);
		public static readonly EnuAvailablePictogram NetworkConnectedCheckmark = new EnuAvailablePictogram(62342);
		public static readonly EnuAvailablePictogram SignOut = new EnuAvailablePictogram(62385);
		public static readonly EnuAvailablePictogram CopyTo = new EnuAvailablePictogram(62483);
		public static readonly EnuAvailablePictogram DynamicLock = new EnuAvailablePictogram(62521);
		public static readonly EnuAvailablePictogram CHTLanguageBar = new EnuAvailablePictogram(63134);
		public static readonly EnuAvailablePictogram EmojiTabMoreSymbols = new EnuAvailablePictogram(63162);
		public static readonly EnuAvailablePictogram WebSearch = new EnuAvailablePictogram(63226);
		public static readonly EnuAvailablePictogram Kiosk = new EnuAvailablePictogram(63250);
		public static readonly EnuAvailablePictogram RTTLogo = new EnuAvailablePictogram(63252);
		public static readonly EnuAvailablePictogram VoiceCall = new EnuAvailablePictogram(63253);
		public static readonly EnuAvailablePictogram GoToMessage = new EnuAvailablePictogram(63254);
		public static readonly EnuAvailablePictogram ReturnToCall = new EnuAvailablePictogram(63258);
		public static readonly EnuAvailablePictogram StartPresenting = new EnuAvailablePictogram(63260);
		public static readonly EnuAvailablePictogram StopPresenting = new EnuAvailablePictogram(63261);
		public static readonly EnuAvailablePictogram ProductivityMode = new EnuAvailablePictogram(63262);

		/// <summary>
		/// This returns only seven of the fields declared above, in the order written here, not
		/// every instance. A newly added field does not appear in this sequence until a yield line
		/// for it is added below. Because it is an iterator, it does nothing until enumerated, and
		/// by then the static fields it returns are already initialized.
		/// </summary>
		public static IEnumerable<EnuAvailablePictogram> Values
		{
			// No list is stored. Each enumeration runs these yield statements again from the
			// start, so two separate enumerations return the same seven references in the same
			// order, and counting the result walks all seven steps each time.
			get
			{
				// Contact is first, followed by the two page arrows. A consumer that indexes the
				// sequence gets Contact at 0, PageLeft at 1 and PageRight at 2, then Settings,
				// Home and Info at 3 to 5.
				yield return Contact;
				yield return PageLeft;
				yield return PageRight;
				yield return Settings;
				yield return Home;
				yield return Info;
				// HardDrive is the seventh and last item, at index 6, and the iterator ends after
				// it. None of the seven entries repeats, so building a set from this sequence
				// still gives seven members.
				yield return HardDrive;
			}
		}
	}
}
