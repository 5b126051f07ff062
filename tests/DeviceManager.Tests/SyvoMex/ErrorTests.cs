using SyvoMex.Error;
using Xunit;

namespace DeviceManager.Tests.SyvoMexTests
{
    public class ErrorTests
    {
        [Fact]
        public void ErrorCodeMapsToItsMessage()
        {
            Assert.Equal("Invalid login for a Login / Connect action", ErrorServiceHandlerBase.getErrorMessage(ErrorServiceHandlerBase.ERR_INVALID_LOGIN));
            // ERR_OK maps to an empty string rather than to a message.
            Assert.Equal(string.Empty, ErrorServiceHandlerBase.getErrorMessage(ErrorServiceHandlerBase.ERR_OK));
            // Code 150 has no message of its own, so it falls back to the generic text.
            Assert.Equal("An unknown error occured", ErrorServiceHandlerBase.getErrorMessage(150));
        }
    }
}
