using System;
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
            Assert.Equal(string.Empty, ErrorServiceHandlerBase.getErrorMessage(ErrorServiceHandlerBase.ERR_OK));
            Assert.Equal("An unknown error occured", ErrorServiceHandlerBase.getErrorMessage(150));
        }

        [Fact]
        public void ExceptionCarriesItsCodeMessageAndVersionOrTheUnhandledCodeWhenWrapping()
        {
            SyvoMexException ex = new SyvoMexException(ErrorServiceHandlerBase.ERR_INVALID_PASSWORD);
            Assert.Equal(ErrorServiceHandlerBase.ERR_INVALID_PASSWORD, ex.ErrorCode);
            Assert.Equal(ErrorServiceHandlerBase.getErrorMessage(ErrorServiceHandlerBase.ERR_INVALID_PASSWORD), ex.Message);
            Assert.Contains(".NETFramework", ex.Framework);

            Assert.Equal(ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION, new SyvoMexException(new InvalidOperationException("inner")).ErrorCode);
        }
    }
}
