using SyvoMex.Icons;
using SyvoMex.Model.Users;

namespace JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Commands.BleConnected
{
    /// <summary>
    /// A command offered for a connected Bluetooth tag: the command sent, what it shows and who
    /// may run it.
    /// </summary>
    public class JalnotorBleCommand
    {
        public string StrCommandValue;
        public string StrAssociatedComment;
        public string StrAssociatedExplanation;
        public SegeoPictogram Picto;
        public EnuUserType Etargetuser;
        public bool BIsAdminPasswordRequired;
        public bool BIsBlePasswordRequired;
        public bool BIsArgumentsAllowed;

        /// <summary>
        /// The defaults mean any user, no password and no arguments. The flags are given by
        /// position, in the order admin password, Bluetooth password, arguments.
        /// </summary>
        public JalnotorBleCommand(string command, string comment, string explanation, SegeoPictogram picto,
                                  EnuUserType targetUser = EnuUserType.User, bool adminPassword = false, bool blePassword = false, bool arguments = false)
        {
            StrCommandValue = command;
            StrAssociatedComment = comment;
            StrAssociatedExplanation = explanation;
            Picto = picto;
            Etargetuser = targetUser;
            BIsAdminPasswordRequired = adminPassword;
            BIsBlePasswordRequired = blePassword;
            BIsArgumentsAllowed = arguments;
        }
    }
}
