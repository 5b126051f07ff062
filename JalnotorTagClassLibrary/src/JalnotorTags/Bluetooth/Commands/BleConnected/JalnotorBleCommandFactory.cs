using System.Collections.Generic;
using JalnotorTagClassLibrary.JalnotorTags.Common.Configuration;
using SyvoMex.Icons;
using SyvoMex.Model.Users;
using C = JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Commands.BleConnected.JalnotorBleAvailableCommand;

namespace JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Commands.BleConnected
{
    /// <summary>
    /// The commands a connected Bluetooth tag offers, by family: general commands, diagnostics,
    /// and the data logger commands (classic, or EN12830 from the firmware that allows it).
    /// </summary>
    public class JalnotorBleCommandFactory
    {
        public const string KEY_COMMANDS = "commands";
        public const string KEY_DIAGS = "diags";
        public const string KEY_DATA_LOGGER_CLASSIC = "datalogger_classic";
        public const string KEY_DATA_LOGGER_EN12830 = "datalogger_en12830";

        /// <summary>
        /// Created on first getInstance call. It holds no state; every call to
        /// getCommandsPerFamilly builds new lists.
        /// </summary>
        private static JalnotorBleCommandFactory m_oInstance;

        private JalnotorBleCommandFactory()
        {
        }

        public static JalnotorBleCommandFactory getInstance()
        {
            if (m_oInstance == null) m_oInstance = new JalnotorBleCommandFactory();
            return m_oInstance;
        }

        /// <summary>
        /// The command families of a firmware version; the outputs commands come with firmware
        /// 3.0.0 and later, the EN12830 data logger with the firmwares that allow it.
        /// </summary>
        public Dictionary<string, List<JalnotorBleCommand>> getCommandsPerFamilly(string firmwareVersion)
        {
            // A new dictionary on every call, so callers may change it freely. It always holds
            // KEY_COMMANDS and KEY_DIAGS, plus exactly one data logger key.
            Dictionary<string, List<JalnotorBleCommand>> families = new Dictionary<string, List<JalnotorBleCommand>>();

            // Reset counter is the only general command that needs both the admin and the
            // Bluetooth password.
            List<JalnotorBleCommand> commands = new List<JalnotorBleCommand>
            {
                new JalnotorBleCommand(C.COMMAND_LED_ON, "LED on", "Switches the tag LED on", SegeoPictogram.LEDLight),
                new JalnotorBleCommand(C.COMMAND_LED_OFF, "LED off", "Switches the tag LED off", SegeoPictogram.LEDLight),
                new JalnotorBleCommand(C.COMMAND_BUZZED_ON, "Buzzer on", "Switches the tag buzzer on", SegeoPictogram.VolumeBars),
                new JalnotorBleCommand(C.COMMAND_BUZZED_OFF, "Buzzer off", "Switches the tag buzzer off", SegeoPictogram.VolumeBars),
                new JalnotorBleCommand(C.COMMAND_RAZ_COUNT_UART_CMD, "Reset counter", "Resets the event counter of the tag", SegeoPictogram.Refresh, EnuUserType.User, true, true)
            };
            // compareVersions at 0 or above means this firmware or a later one. For example, 3.0.0
            // and 3.1.0 get the output commands and 2.9.0 does not.
            if (TagVersionFactory.compareVersions(firmwareVersion, TagBleFactory.KEY_VERSION_3_0_0) >= 0)
            {
                commands.Add(new JalnotorBleCommand(C.COMMAND_TOR_ON_UART_CMD, "Output on", "Sets the digital output", SegeoPictogram.PowerButton, EnuUserType.User, false, true));
                commands.Add(new JalnotorBleCommand(C.COMMAND_TOR_OFF_UART_CMD, "Output off", "Clears the digital output", SegeoPictogram.PowerButton, EnuUserType.User, false, true));
            }
            // Dictionary.Add throws on a duplicate key, so each family key is added once only.
            families.Add(KEY_COMMANDS, commands);

            families.Add(KEY_DIAGS, new List<JalnotorBleCommand>
            {
                new JalnotorBleCommand(C.COMMAND_TAG_DIAG_FW_ID_CMD, "Firmware", "Reads the firmware identification", SegeoPictogram.Diagnostic),
                new JalnotorBleCommand(C.COMMAND_TAG_DIAG_HW_CMD, "Hardware", "Reads the hardware identification", SegeoPictogram.Diagnostic),
                new JalnotorBleCommand(C.COMMAND_TAG_DIAG_FORMATS_CMD, "Formats", "Reads the formats the firmware runs", SegeoPictogram.Diagnostic)
            });

            // Both logger families hold these same two commands; only the key differs. Read log is
            // limited to Administrator and needs both passwords.
            List<JalnotorBleCommand> logger = new List<JalnotorBleCommand>
            {
                new JalnotorBleCommand(C.COMMAND_DATA_LOGGER_GET, "Read data logger", "Reads the recorded measurements", SegeoPictogram.Download, EnuUserType.User, false, true),
                new JalnotorBleCommand(C.COMMAND_LOG_UART_STR, "Read log", "Reads the tag log", SegeoPictogram.Document, EnuUserType.Administrator, true, true)
            };
            // One key or the other, never both, so callers can tell the logger kind by which key
            // is present.
            families.Add(TagBleFactory.getInstance().isProductionEN12830OptionAllowed(firmwareVersion) ? KEY_DATA_LOGGER_EN12830 : KEY_DATA_LOGGER_CLASSIC, logger);
            return families;
        }
    }
}
