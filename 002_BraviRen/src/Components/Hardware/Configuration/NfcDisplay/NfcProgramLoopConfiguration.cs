/*
 * Holds one loop setup for the GUI. It keeps a list of files, whether a read is required, and how
 * the loop repeats. A new instance means a single pass, with counter 1 and a 5 second wait.
 */
using System.Collections.Generic;

namespace BraviRen.Components.Hardware.Configuration.NfcDisplay
{
    /// <summary>
    /// This class is used for the GUI.
    /// This bypass the limitations of json reading.
    /// </summary>
    public class NfcProgramLoopConfiguration
    {
        public enum eLoopConition
        {
            once,
            loopcount,
            infinite
        }

        public bool bReadRequired = false;
        public eLoopConition condition = eLoopConition.once;
        public List<string> files = new List<string>();
        public int condition_counter = 1;
        public int wait_loop_seconds = 5;


        public NfcProgramLoopConfiguration()
        {
        }

        /// <summary>
        /// Copies each file name into this instance's own list, so later edits to either list leave
        /// the other unchanged; prog.files must not be null, since foreach walks it.
        /// </summary>
        public NfcProgramLoopConfiguration(NfcProgramLoopConfiguration prog)
        {
            foreach (string file in prog.files)
            {
                files.Add(file);
            }

            bReadRequired = prog.bReadRequired;
            condition = prog.condition;
            condition_counter = prog.condition_counter;
            wait_loop_seconds = prog.wait_loop_seconds;
        }
    }
}
