using LanlaDor.Properties;

namespace LanlaDor.Error
{
    public class ErrorConstant
    {

        public static readonly int   ERR_CODE_NO_ERROR                          = 0;
        public static readonly int   ERR_CODE_CONNECTION_CONTROLLER_LAYER       = 0x0100;
        public static readonly int   ERR_CODE_CORE_LAYER                        = 0x0200;
        
        
        /*
        * Summary       : A combination of absolute addressing code against its layer, which is events when error code returns, 
        *               : helps us to locate which layer return this error code.
        * Parameter     : i32AppLayerErrorCode = AppLayer returned error code
        * Return Class  : int = Absolute Error Code
        * Return        : A combination of AppLayer error code and the layer prefix
        */
        public static int getConnectionControllerErrorCode(int i32AppLayerErrorCode)
        {
            // Adds the layer prefix, so code 2 gives 0x0102 (258). Codes must stay below 0x100, or
            // the result reaches the 0x0200 range of the next layer.
            return (ERR_CODE_CONNECTION_CONTROLLER_LAYER + i32AppLayerErrorCode);
        }
    }
}
