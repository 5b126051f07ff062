using BraviRen;
using Xunit;

namespace DeviceManager.Tests.BraviRenTests
{
    public class LocalizationTests
    {
        [Fact]
        public void TextsFallBackToEnglishAndMissingKeysShowThemselves()
        {
            TranslationDictionnary texts = new TranslationDictionnary();

            texts.setCurrentLocale("fr-FR");
            // Under fr-FR this key shows the English text. An unknown key comes back as its own
            // name.
            Assert.Equal("Ok", texts.get("DialogOkCancel_btnOk"));
            Assert.Equal("No_Such_Key", texts.get("No_Such_Key"));
        }
    }
}
