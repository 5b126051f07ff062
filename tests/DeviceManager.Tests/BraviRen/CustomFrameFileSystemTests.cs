using System.Collections.Generic;
using BraviRen.Model;
using Xunit;

namespace DeviceManager.Tests.BraviRenTests
{
    public class CustomFrameFileSystemTests
    {
        [Fact]
        public void RegisteredCustomFrameFilesAreReadBackWithoutTheirDisplayState()
        {
            CustomFrameFileSystem saved = new CustomFrameFileSystem
            {
                Files = new List<CustomFrameFileSystem.CustomFrameFileSystemFiles>
                {
                    new CustomFrameFileSystem.CustomFrameFileSystemFiles { UserName = "cold chain", FilePath = "/data/cold.fcc", IsActive = false },
                },
            };

            CustomFrameFileSystem read = new CustomFrameFileSystem();
            Assert.True(read.fromJson(saved.toJson()));

            CustomFrameFileSystem.CustomFrameFileSystemFiles file = Assert.Single(read.Files);
            Assert.Equal("cold chain", file.UserName);
            Assert.Equal("/data/cold.fcc", file.FilePath);
            Assert.True(file.IsActive);
            Assert.DoesNotContain("IsActive", saved.toJson());
        }

        [Fact]
        public void AnUnreadableListGivesNoFiles()
        {
            CustomFrameFileSystem read = new CustomFrameFileSystem();

            Assert.False(read.fromJson("[1, 2"));
            Assert.Empty(read.Files);
        }
    }
}
