/*
 * Holds an error record (origin, error code, sub-layer code, message, display message and stack
 * trace) whose protected fields are filled by derived classes in their constructors and read
 * through properties. The default constructor only captures the current call stack. The exception
 * constructor marks the origin as Exception and takes the message and trace from the exception.
 * The error code, message and display message can also be reassigned through their setters later.
 */
using LanlaDor.Properties;
using System;

namespace LanlaDor.Error
{
    public class BaseError
    {
        protected EnuErrorOrigin       m_eOrigin;
        /// <summary>
        /// Both codes start at ERR_CODE_NO_ERROR (0), so an error made with the default constructor
        /// reports 0 until a derived class or the IErrorCode setter changes it.
        /// </summary>
        protected int                  m_iDMErrorCode                                 = ErrorConstant.ERR_CODE_NO_ERROR;
        protected int                  m_iSubLayerErrorCode                           = ErrorConstant.ERR_CODE_NO_ERROR;
        protected string               m_strErrorMessage                              = string.Empty;
        protected string               m_strDisplayErrorMessage                       = string.Empty;
        protected string               m_strStackTrace                                = string.Empty;
        
        public BaseError()
        {
            m_strStackTrace = Environment.StackTrace;
        }

        public BaseError(Exception ex)
        {
            m_strStackTrace     = Environment.StackTrace;
            m_eOrigin           = EnuErrorOrigin.Exception;
            m_strErrorMessage   = ex.Message;
            // Replaces the trace taken above, so the stored trace is where the exception was
            // thrown rather than where this object was built; ex must not be null, since
            // ex.Message is read first.
            m_strStackTrace     = ex.StackTrace;
        }
       
        public int IErrorCode
        {
            get
            {
                return m_iDMErrorCode;
            }

            set
            {
                m_iDMErrorCode = value;
            }
        }
        
        /// <summary>
        /// Read-only here, so only derived classes can set it, through the protected field.
        /// </summary>
        public int ISubLayerErrorCode
        {
            get
            {
                return m_iSubLayerErrorCode;
            }
        }
        public string StrErrorMessage
        {
            get
            {
                return m_strErrorMessage;
            }

            set
            {
                m_strErrorMessage = value;
            }
        }
        
        public string StrDisplayErrorMessage
        {
            get
            {
                return m_strDisplayErrorMessage;
            }

            set
            {
                m_strDisplayErrorMessage = value;
            }
        }
        
        public EnuErrorOrigin EOrigin
        {
            get
            {
                return m_eOrigin;
            }
        }
        
        public string StrStackTrace
        {
            get
            {
                return m_strStackTrace;
            }    
        }

        /*Note: Use this function inside its derivative class of BaseError.
         */
        protected string updateFormattedBaseMessage(int errorcode)
        {
            // Returns an empty string for every code; derived classes call it first and then
            // overwrite its result.
            return string.Empty;
        }
    }
}
