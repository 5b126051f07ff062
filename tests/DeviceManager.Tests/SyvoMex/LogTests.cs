using System;
using System.IO;
using SyvoMex.Log;
using Xunit;

namespace DeviceManager.Tests.SyvoMexTests
{
    /// <summary>The logger is shared by the whole process: tests that set its file run in this collection, one at a time.</summary>
    [Collection("LoggerFile")]
    public class LogTests
    {
        /// <summary>
        /// FileShare.ReadWrite lets the read succeed while the logger still holds the file open for
        /// writing.
        /// </summary>
        private static string readShared(string strPath)
        {
            using (FileStream stream = new FileStream(strPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        [Fact]
        public void LogItemsReachTheFileSetByTheCaller()
        {
            string strPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "service.log");
            // With auto flush, each item is on disk once add returns. The folder does not exist
            // beforehand.
            LoggerHandler.getInstance().Logger.setAutoFlush(true, strPath);

            LoggerHandler.getInstance().Logger.add(new LogItem("[init]\tservice created", EnuLogLevel.LEVEL_INFORMATION, EnuLogOrigin.APPLICATION));
            LoggerHandler.getInstance().Logger.add(new LogItem(new InvalidOperationException("socket gone")));

            string strContent = readShared(strPath);
            Assert.Contains("LEVEL_INFORMATION\tAPPLICATION\t[init]\tservice created", strContent);
            // An exception item is logged as Error from APPLICATION, with the exception's ToString
            // text.
            Assert.Contains("Error\tAPPLICATION\tSystem.InvalidOperationException: socket gone", strContent);
        }
    }
}
