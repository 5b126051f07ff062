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
        public void ClientCodesGiveTheServerMessages()
        {
            Assert.Equal(ErrorServiceHandlerBase.getErrorMessage(ErrorServiceHandlerBase.ERR_TIME_OUT),
                         ErrorServiceHandlerBase.getErrorMessage(ErrorServiceHandlerClient.ERR_TIME_OUT));
            Assert.Equal(ErrorServiceHandlerBase.getErrorMessage(ErrorServiceHandlerBase.ERR_WIREPAS_SERVICE_NOT_LISTENING),
                         ErrorServiceHandlerBase.getErrorMessage(ErrorServiceHandlerClient.ERR_WIREPAS_SERVICE_NOT_LISTENING));
        }

        [Fact]
        public void ExceptionFromCodeCarriesCodeMessageAndVersion()
        {
            SyvoMexException ex = new SyvoMexException(ErrorServiceHandlerBase.ERR_INVALID_PASSWORD);

            Assert.Equal(ErrorServiceHandlerBase.ERR_INVALID_PASSWORD, ex.ErrorCode);
            Assert.Equal(ErrorServiceHandlerBase.getErrorMessage(ErrorServiceHandlerBase.ERR_INVALID_PASSWORD), ex.Message);
            Assert.Equal(global::SyvoMex.Version.getVersion(), ex.Version);
            Assert.Contains(".NETFramework", ex.Framework);
        }

        [Fact]
        public void ExceptionWrappingAnotherKeepsItWithTheUnhandledCode()
        {
            InvalidOperationException inner = new InvalidOperationException("inner");
            SyvoMexException ex = new SyvoMexException(inner);

            Assert.Same(inner, ex.InnerException);
            Assert.Equal(ErrorServiceHandlerBase.ERR_UNHANDLED_EXCEPTION, ex.ErrorCode);
        }
    }
}
