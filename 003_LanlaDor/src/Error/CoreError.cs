using LanlaDor.Error;
using LanlaDor.Properties;
using System;

namespace LanlaDor.Error
{
    public class CoreError : BaseError
    {
        /* 
         * This section contains AppLayer's return code
         */
        private const int ERR_CORE_READER_SEQUENCE_EXE_12012                 = 12012;
        private const int ERR_CORE_READER_SEQUENCE_EXE_12014                 = 12014;

        /// <summary>
        /// The same code goes into both the main and the sub-layer code, with the origin set to
        /// Core.
        /// </summary>
        public CoreError(int iErrorCode)
        {
            m_eOrigin                   = EnuErrorOrigin.Core;
            m_iDMErrorCode              = iErrorCode;
            m_iSubLayerErrorCode        = iErrorCode;
            m_strDisplayErrorMessage    = updateFormattedMessage(iErrorCode);
        }

        /// <summary>
        /// The origin becomes Exception and both codes stay ERR_CODE_NO_ERROR.
        /// </summary>
        public CoreError(Exception ex) : base(ex) {  }
        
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

            // Only 12012 and 12014 have their own text. Any other code, including 0, gets the
            // unknown-code text with the number formatted in. A new code needs both a constant and
            // a case here.
            switch (errorcode)
            {
                case ERR_CORE_READER_SEQUENCE_EXE_12012:
                    strMessage = Resources.Error_Core_Code12012;
                    break;
                case ERR_CORE_READER_SEQUENCE_EXE_12014:
                    strMessage = Resources.Error_Core_Code12014;
                    break;
                default:
                    strMessage = string.Format(Resources.Error_Core_CodeUnknown, errorcode);
                    break;
            }

            return strMessage;
        }
    }
}
