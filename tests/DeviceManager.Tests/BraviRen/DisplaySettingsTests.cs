using System.Collections.Generic;
using BraviRen.Components.Hardware.Configuration.NfcDisplay;
using Xunit;

namespace DeviceManager.Tests.BraviRenTests
{
    public class DisplaySettingsTests
    {
        /// <summary>
        /// One elason section holding one entry. bluetooth stays unset, so the read-back can check
        /// that it comes back null.
        /// </summary>
        private static NfcDisplaySettings getSettings()
        {
            EntrySettings entry = new EntrySettings
            {
                sSoftwareCoreKey = "main_tx_power",
                bEntryDisplayedHexadecimal = true,
                lOriginalItems = new List<int> { 0, 4 },
                lDisplayedUserValues = new List<string> { "Low", "High" },
            };
            return new NfcDisplaySettings
            {
                version = "1.0.0",
                elason = new TechnologySettings
                {
                    technology = "elason",
                    settings = new List<SectionSettings>
                    {
                        new SectionSettings { SectionKey = "General", bSectionCollapsed = true, EntrySettings = new List<EntrySettings> { entry } },
                    },
                },
            };
        }

        [Fact]
        public void SavedDisplaySettingsAreReadBackByTechnologySectionAndEntry()
        {
            NfcDisplaySettings read = new NfcDisplaySettings();
            // The settings must survive a round trip through their own JSON form.
            Assert.True(read.fromJson(getSettings().toJson()));

            Assert.True(read.getSection("elason", "General").bSectionCollapsed);
            EntrySettings entry = read.getEntry("elason", "General", "main_tx_power");
            Assert.True(entry.bEntryDisplayedHexadecimal);
            Assert.Equal(new List<string> { "Low", "High" }, entry.lDisplayedUserValues);
            // The two-key lookup finds the entry without naming its section. It must give back the
            // very object the three-key lookup found.
            Assert.Same(entry, read.getEntry("elason", "main_tx_power"));
            // A technology with no settings gives null rather than throwing.
            Assert.Null(read.getEntry("bluetooth", "General", "main_tx_power"));
            Assert.Null(read.bluetooth);
        }

        [Fact]
        public void UnreadableDisplaySettingsLeaveTheCurrentOnes()
        {
            NfcDisplaySettings settings = getSettings();

            // Neither broken text nor a JSON null may replace what was loaded. The entry must
            // still be found after both calls.
            Assert.False(settings.fromJson("{ not json"));
            Assert.False(settings.fromJson("null"));
            Assert.NotNull(settings.getEntry("elason", "General", "main_tx_power"));
        }

        [Fact]
        public void EditedEntryRowsTurnIntoEntrySettingsAndBack()
        {
            UiDisplayEntrySettings row = new UiDisplayEntrySettings
            {
                SoftwareKey = "acc_latency",
                CheckVisibility = false,
                CheckEditable = true,
                CheckHexadecimal = false,
                DisplayType = "type_int",
                OriginalItems = "1;x;3;",
                DisplayUserItems = "One;Three;",
                Translations = "None",
                AvailableTechnos = "elason;",
            };

            // From "1;x;3;", the item that is not a number is dropped and the trailing separator
            // adds no empty item. CheckVisibility false becomes bEntryVisible false.
            EntrySettings entry = WrapperEntrySettings.get(row);

            Assert.False(entry.bEntryVisible);
            Assert.Equal(new List<int> { 1, 3 }, entry.lOriginalItems);
            Assert.Equal(new List<string> { "One", "Three" }, entry.lDisplayedUserValues);
            // Translations "None" stands for no list, so it reads as null and is written back as
            // "None".
            Assert.Null(entry.lUserTranslations);

            UiDisplayEntrySettings back = WrapperEntrySettings.get(entry);
            // Items are written back joined by ';' with a trailing one. The dropped "x" does not
            // return.
            Assert.Equal("1;3;", back.OriginalItems);
            Assert.Equal("None", back.Translations);
            Assert.Equal("elason;", back.AvailableTechnos);
        }
    }
}
