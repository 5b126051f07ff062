using BraviRen.Components.Hardware.Configuration.NfcDisplay;
using Xunit;

namespace DeviceManager.Tests.BraviRenTests
{
    public class RawDisplayTests
    {
        private const string STR_MEMORY = "04A1B2C3" + "D4E5F601" + "00000000" + "E1106D00" + "48656C6C" + "6F";

        [Fact]
        public void RawMemoryIsShownPairByPairWithTheUserSeparator()
        {
            NfcRawDisplayOptions options = new NfcRawDisplayOptions { User_Separator = ":" };

            // Every pair is followed by the separator, the last one included.
            Assert.Equal("04:A1:B2:C3:", options.update("04A1B2C3"));
        }

        [Fact]
        public void SectorDisplayLabelsTheHeaderPagesAndShowsDataPagesAsText()
        {
            NfcRawDisplayOptions options = new NfcRawDisplayOptions { display_type = NfcRawDisplayOptions.NfcDisplayType.sector };

            string[] rows = options.update(STR_MEMORY).Split(new[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);

            // The memory is 21 bytes: five full four-byte pages and one lone byte. The lone byte
            // makes no row, hence 5 rows.
            Assert.Equal(5, rows.Length);
            Assert.Equal("[000] * 04 A1 B2 C3  (UID0 - UID2) ", rows[0]);
            Assert.Equal("[003] * E1 10 6D 00  (CC0 - CC3) ", rows[3]);
            Assert.Equal("[004] * 48 65 6C 6C  |Hell| ", rows[4]);
        }

        [Fact]
        public void AnUnreadableMemoryGivesTheErrorTextInsteadOfThrowing()
        {
            NfcRawDisplayOptions options = new NfcRawDisplayOptions { display_type = NfcRawDisplayOptions.NfcDisplayType.sector };

            // "ZZ" is not hex. update must return the error text rather than throw.
            Assert.StartsWith("Oups, your configuration generate the following exception", options.update("04A1B2C3D4E5F601000000002E1106D0ZZ656C6C"));
        }

        [Fact]
        public void ElasonDisplayFindsTheBlockOnByteBoundariesOnly()
        {
            NfcRawDisplayOptions options = new NfcRawDisplayOptions { display_type = NfcRawDisplayOptions.NfcDisplayType.elason };

            string expected = options.update("00110100" + "FE");

            Assert.StartsWith("ID1\t", expected);
            // "A0011B00" holds "0011" starting half a byte in. It must not be taken as a block
            // start, so the padded input gives the same text as the bare block.
            Assert.Equal(expected, options.update("A0011B00" + "00110100" + "FE" + "0FE0"));
        }
    }
}
