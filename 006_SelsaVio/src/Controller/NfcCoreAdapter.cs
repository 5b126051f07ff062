/*
 * Holds a fixed set of integer result codes for NFC work as static readonly fields. The class
 * keeps no instance state, and its constructor does nothing.
 */
using SyvoMex.Interfaces;

namespace SelsaVio.Controller
{
    /*  Adapter class for NFC operations in core
     */
    public class NfcCoreAdapter
    {
        /*  Constructor
         */
        public NfcCoreAdapter()
        {
        }

        public static readonly int NFC_OK = 0;
        public static readonly int NFC_JALNOTOR_EXCEPTION = 1;
        public static readonly int NFC_NO_RESULT_READ = 2;
        public static readonly int NFC_INVALID_NFC_OBJECT = 3;
        public static readonly int NFC_LIBRARY_ERROR = 4;
        public static readonly int NFC_WRITE_ERROR = 5;
        /// <summary>
        /// This value lies far from the sequential codes 0 to 5, so it cannot collide with them.
        /// </summary>
        public static readonly int NFC_GARNEBEX_ERROR = 100000;

    }
}
