using System;
using IxsaZa.Model.Wirepas.Parser;
using IxsaZa.Model.Wirepas.Payload.DataItems;
using IxsaZa.Model.Wirepas.Tools;

namespace IxsaZa.Model.Wirepas.Payload
{
    /// <summary>
    /// NorneZa WirepasArrachementTag sensor decodage class
    /// </summary>
    public class WirepasArrachementTag : WirepasEventCounter
    {
        private const String STR_AT_PREFIX = "AT ";

        /// <summary>
        /// This is the same object as EventResult, exposed under an AT-specific name.
        /// </summary>
        public WirepasEventCounterDataItem AtResult
        {
            get
            {
                return EventResult;
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public WirepasArrachementTag()
        {
            EventResult.setPrefix(STR_AT_PREFIX);

        }

        /// <summary>
        /// constructor with base64 payload conversion
        /// </summary>
        public WirepasArrachementTag(String payload) : base(payload)
        {
            // base(payload) runs before this body, so the prefix is set only after the base
            // constructor has handled the payload.
            EventResult.setPrefix(STR_AT_PREFIX);

        }
    }
}
