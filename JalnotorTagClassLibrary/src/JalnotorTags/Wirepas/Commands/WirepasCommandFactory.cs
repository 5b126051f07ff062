using System.Collections.Generic;

namespace JalnotorTagClassLibrary.JalnotorTags.Wirepas.Commands
{
    /// <summary>
    /// The commands a Wirepas tag takes on its command endpoints.
    /// </summary>
    public class WirepasCommandFactory
    {
        /// <summary>
        /// Every command goes from endpoint 10 to endpoint 11.
        /// </summary>
        public const int ENDPOINT_COMMAND_SOURCE = 10;
        public const int ENDPOINT_COMMAND_DESTINATION = 11;

        private static WirepasCommandFactory m_oInstance;

        private WirepasCommandFactory()
        {
        }

        public static WirepasCommandFactory getInstance()
        {
            if (m_oInstance == null) m_oInstance = new WirepasCommandFactory();
            return m_oInstance;
        }

        public List<WirepasTagCommand> getWirepasCommand()
        {
            // A new list is built on each call, so callers may change it without affecting others.
            return new List<WirepasTagCommand>
            {
                new WirepasTagCommand("LED on", "LED_ON", ENDPOINT_COMMAND_SOURCE, ENDPOINT_COMMAND_DESTINATION),
                new WirepasTagCommand("LED off", "LED_OFF", ENDPOINT_COMMAND_SOURCE, ENDPOINT_COMMAND_DESTINATION),
                new WirepasTagCommand("Buzzer on", "BUZZ_ON", ENDPOINT_COMMAND_SOURCE, ENDPOINT_COMMAND_DESTINATION),
                new WirepasTagCommand("Buzzer off", "BUZZ_OFF", ENDPOINT_COMMAND_SOURCE, ENDPOINT_COMMAND_DESTINATION),
                new WirepasTagCommand("Diagnostic", "DIAG", ENDPOINT_COMMAND_SOURCE, ENDPOINT_COMMAND_DESTINATION)
            };
        }
    }
}
