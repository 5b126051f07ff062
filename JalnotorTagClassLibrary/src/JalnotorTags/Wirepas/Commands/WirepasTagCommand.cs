namespace JalnotorTagClassLibrary.JalnotorTags.Wirepas.Commands
{
    /// <summary>
    /// A command sent to a Wirepas tag through the mesh: its text and the endpoints it goes from
    /// and to.
    /// </summary>
    public class WirepasTagCommand
    {
        public string StrCommandName;
        public string StrCommandValue;
        public int ISourceEndpoint;
        public int IDestinationEndpoint;

        public WirepasTagCommand(string name, string value, int sourceEndpoint, int destinationEndpoint)
        {
            StrCommandName = name;
            StrCommandValue = value;
            ISourceEndpoint = sourceEndpoint;
            IDestinationEndpoint = destinationEndpoint;
        }

        /// <summary>
        /// The command as shown on its button: "name (value)".
        /// </summary>
        public string getFormattedCommand()
        {
            return string.Format("{0} ({1})", StrCommandName, StrCommandValue);
        }
    }
}
