using System;
using System.Collections.Generic;
using System.IO;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model;
using LanlaTor.ProductionFile;
using LanlaTor.ProductionFile.Parser;
using Xunit;

namespace DeviceManager.Tests.ProductionFile
{
    public class JalnotorFileProductionParserTests
    {
        /// <summary>
        /// Every field is set, including combined flags and lists, so the round trip covers each
        /// kind of value.
        /// </summary>
        private static JalnotorFileProduction MakeFile()
        {
            return new JalnotorFileProduction
            {
                Version = JalnotorFileProduction.getVersion(),
                Customer = "ACME",
                OrderNum = 1234,
                OfNum = 56,
                Line = "L2",
                IDF = "IDF-7",
                Designation = "Tag batch",
                GlobalQuantity = 1000,
                BatchQuantity = 100,
                Techno = ApplicationInfo.IWMBT205QN,
                FirmwareVersion = "2.1.0",
                FirmwareFormat = SensorFormats.EYE | SensorFormats.ID1,
                HardwareFormat = EnuTagHardwareType.eReserved,
                LConfiguration = new List<string> { "{\"id\":1}", "{\"id\":2}" },
                LCustomerVariable = new List<string> { "wait=5" },
                LProdFunction = new List<EnuMsCoreProdFunction> { EnuMsCoreProdFunction.NFC_CONFIG_INITIAL, EnuMsCoreProdFunction.STICKER_PRINT },
                StickerFile = new ProductionStickerConfiguration { CustomFields = new List<string> { "SN" }, LabName = "lab1" }
            };
        }

        [Fact]
        public void Save_SignsFile_AndParseReadsItBack()
        {
            // The GUID folder does not exist yet, so save returning true means it creates the
            // folder.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "prod.xml");
            Assert.True(JalnotorFileProductionParser.save(MakeFile(), path));

            JalnotorFileProduction read = JalnotorFileProductionParser.parse(path);

            Assert.NotNull(read);
            // A saved file always carries a signature of 64 characters.
            Assert.Equal(64, read.Signature.Length);
            Assert.Equal("ACME", read.Customer);
            Assert.Equal(ApplicationInfo.IWMBT205QN, read.Techno);
            Assert.Equal(SensorFormats.EYE | SensorFormats.ID1, read.FirmwareFormat);
            Assert.Equal(new[] { "{\"id\":1}", "{\"id\":2}" }, read.LConfiguration);
            Assert.Equal(EnuMsCoreProdFunction.STICKER_PRINT, read.LProdFunction[1]);
            Assert.Equal("lab1", read.StickerFile.LabName);
            // The whole GUID folder is deleted, not just the file.
            Directory.Delete(Path.GetDirectoryName(path), true);
        }

        [Fact]
        public void Parse_RefusesChangedSignedFieldOrMissingFile()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            Assert.True(JalnotorFileProductionParser.save(MakeFile(), path));
            // Only the signed value changes in the XML text, so the stored signature no longer
            // matches it.
            File.WriteAllText(path, File.ReadAllText(path).Replace("<BatchQuantity>100<", "<BatchQuantity>900<"));

            // A signature mismatch makes parse return null instead of a partly trusted object.
            Assert.Null(JalnotorFileProductionParser.parse(path));
            File.Delete(path);
            // A missing file also gives null rather than an exception.
            Assert.Null(JalnotorFileProductionParser.parse(path));
        }
    }
}
