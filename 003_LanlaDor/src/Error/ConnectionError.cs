using LanlaDor.Error;
using LanlaDor.Properties;
using System;

namespace LanlaDor.Error
{
    public class ConnectionError : BaseError
    {
        public static readonly int CE_ERR_CANNOT_FOUND_APP = 1;
        public static readonly int CE_ERR_CONNECTION_FAILED = 2;

        /// <summary>
        /// The sub-layer code is always 0 here, and the display message is fixed once at
        /// construction.
        /// </summary>
        public ConnectionError(int iErrorCode)
        {
            m_eOrigin = EnuErrorOrigin.ConnectionController;
            m_iDMErrorCode = iErrorCode;
            m_iSubLayerErrorCode = 0;
            m_strDisplayErrorMessage = updateFormattedMessage(iErrorCode);
        }

        /// <summary>
        /// Takes BaseError's exception path, so the origin is Exception rather than
        /// ConnectionController.
        /// </summary>
        public ConnectionError(Exception ex) : base(ex) { }
        
        /* 
         * Implement the internal method to return, display message type, display message against specific error code for user interface feedback.
         * This function will not be opened for public interface usage. Invoke this function within its encapsulated class only.
         * It will called once when invoking encapsulated class constructor.
         * Whenever, there's a new error environment added under particalur derived class, it must add the return string calls to this function
         * for user interface feedback.
         */
        private string updateFormattedMessage(int errorcode)
        {
            string strMessage   = string.Empty;

            /*
            * This function will call an inherent function to convert the base part of returning error code: Layer definition and General definition
            */
            strMessage = updateFormattedBaseMessage(errorcode);

            // Every other code, CE_ERR_CANNOT_FOUND_APP included, gets the unknown-code text with
            // the number filled in.
            if (errorcode.Equals(CE_ERR_CONNECTION_FAILED))
            {
                strMessage = Resources.Error_Connection_Controller_ConnFailed;
            }
            else
            {
                strMessage = string.Format(Resources.Error_Connection_Controller_Unkown, errorcode);
            }

            return strMessage;
        }
    }
}
