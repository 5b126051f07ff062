using JalnotorTagClassLibrary.JalnotorTags.Common.Json;

namespace JalnotorTagClassLibrary.JalnotorTags.Common.Configuration
{
    /// <summary>
    /// The parameters every Bluetooth tag configuration (V200 and later) holds, as they are
    /// named in its JSON "properties" object.
    /// </summary>
    public class GenericProperties
    {
        public JsonField Name;
        public JsonField EN;
        public JsonField Power;
        public JsonField Format;
        public JsonField AdvRec;
        public JsonField LogRec;
        public JsonField LogEN;
        public JsonField UUID;
        public JsonField Major;
        public JsonField Minor;
        public JsonField NID;
        public JsonField BID;
        public JsonField MfrID;
        public JsonField MfrData;
        public JsonField AccThresh;
        public JsonField MovLat;
        public JsonField MagLat;
        public JsonField EvtRec;
        public JsonField NbITFrames;
        public JsonField PirSenseLvl;
    }
}
