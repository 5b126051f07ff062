using BraviRen.Model;
using Xunit;

namespace DeviceManager.Tests.BraviRenTests
{
    public class CustomFrameFileSystemTests
    {
        [Fact]
        public void AnUnreadableListGivesNoFiles()
        {
            CustomFrameFileSystem read = new CustomFrameFileSystem();

            Assert.False(read.fromJson("[1, 2"));
            Assert.Empty(read.Files);
        }
    }
}
