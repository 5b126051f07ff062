using System.IO;
using LanlaDor.Controller.Production;
using Xunit;

namespace DeviceManager.Tests.LanlaDor
{
    [Collection(LanlaDorCollection.NAME)]
    public class ProductionLogTests
    {
        private readonly string m_strRoot;

        public ProductionLogTests(LanlaDorRoot root)
        {
            m_strRoot = root.StrRoot;
        }

        [Fact]
        public void ALogLineWrittenIsParsedBack()
        {
            ProductionLogger logger = ProductionLogger.getInstance();
            // The logger is a singleton, and closing it first drops any file an earlier test left
            // open.
            logger.closeLogger();
            ProductionLogEvent written = new ProductionLogEvent("NFC CONFIGURATION IS INVALID !", LogEventType.Error);
            // The event is added before the path is set, and it is still written once the path is
            // known.
            logger.addLogEvent(written);
            logger.setLogfilePath(m_strRoot + "run1");
            string strFile = logger.getFileName();
            // Closing flushes the file before it is read.
            logger.closeLogger();

            // The .log extension is appended to the path given.
            Assert.Equal(m_strRoot + "run1.log", strFile);
            string[] lines = File.ReadAllLines(strFile);
            Assert.Single(lines);

            ProductionLogEvent read = new ProductionLogEvent();
            read.updateFromFormattedMessage(lines[0]);
            Assert.Same(LogEventType.Error, read.Type);
            Assert.Equal("NFC CONFIGURATION IS INVALID !", read.StrMessage);
            // Compared to the second, the precision the written line holds.
            Assert.Equal(written.DateEvent.ToString("dd/MM/yyyy HH:mm:ss"), read.DateEvent.ToString("dd/MM/yyyy HH:mm:ss"));
        }

        [Fact]
        public void AnUnreadableDateOrTypeFallsBack()
        {
            ProductionLogEvent read = new ProductionLogEvent();
            // Fields are tab-separated in the order date, type, message.
            read.updateFromFormattedMessage("not a date\tNOTICE\tmessage");

            // An unknown type falls back to Info, and an unreadable date does not stop the message
            // from being read.
            Assert.Same(LogEventType.Info, read.Type);
            Assert.Equal("message", read.StrMessage);
        }
    }
}
