using System;
using System.IO;
using BraviRen.Components.Hardware.Configuration.NfcAdapter;
using BraviRen.Components.Hardware.Configuration.NfcDisplay;
using BraviRen.Configuration;
using Xunit;

namespace DeviceManager.Tests.BraviRenTests
{
    public class DisplayPreferencesTests
    {
        [Fact]
        public void ACollapsedSectionIsKeptInThePreferencesFile()
        {
            string strFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            FileConfiguration.getInstance().setConfigurationFolder(strFolder);
            TagFactoryWrapperUserPreferences preferences = TagFactoryWrapperUserPreferences.getInstance();

            preferences.UserSettings.getSettings(TagFactoryWrapperUserPreferences.KEY_ELASON).collapsedState(TagFactoryElasonWrapper.KEY_SECTION_SENSOR, true);
            preferences.quickSave();

            NfcDisplaySettings saved = new NfcDisplaySettings();
            Assert.True(saved.fromJson(File.ReadAllText(Path.Combine(strFolder, TagFactoryWrapperUserPreferences.STR_FILE_NAME))));
            Assert.True(saved.getSection(TagFactoryWrapperUserPreferences.KEY_ELASON, TagFactoryElasonWrapper.KEY_SECTION_SENSOR).bSectionCollapsed);
            Assert.False(saved.getSection(TagFactoryWrapperUserPreferences.KEY_ELASON, TagFactoryElasonWrapper.KEY_SECTION_GENERAL).bSectionCollapsed);
        }
    }
}
