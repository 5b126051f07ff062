using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DeviceManager.Tests.LanlaDor;
using DeviceManager.Tests.Service;
using JalnotorCommunicationLibrary.Nfc.NfcReader;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V200;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using SelsaVio.Configuration;
using Xunit;

namespace DeviceManager.Tests.SelsaVioTests
{
    /// <summary>
    /// SelsaVio's stock activation (NfcTagProductionEnable) over the NFC reader stand-in, as the page
    /// handles each tag detected while it watches. The stand-in's tag file is named by an environment
    /// variable of the process, so the test runs with the other tests of the reader.
    /// </summary>
    [Collection(LanlaDorCollection.NAME)]
    public class StockActivationTests
    {
        [Fact]
        public void EachTagPresentedIsEnabledAndUpdatedOnTheStockServer()
        {
            // the stock server of SelsaVio.ini, on this machine: it answers OK to each update
            int iPort = ServiceFixture.freePort();
            using (HttpListener server = new HttpListener())
            {
                server.Prefixes.Add("http://127.0.0.1:" + iPort + "/production/");
                server.Start();
                Task<string[]> updates = Task.Run(() => new[] { answer(server.GetContext()), answer(server.GetContext()) });
                SelsaVioFolder.run(activateTwoTags, "[production]\nstockserverurl=http://127.0.0.1:" + iPort + "/production/\n");
                Assert.True(updates.Wait(5000));
                Assert.Equal(new[] { "stock-update T0002", "stock-update T0001" }, updates.Result);
            }
        }

        private static string answer(HttpListenerContext request)
        {
            request.Response.KeepAlive = false;
            request.Response.OutputStream.Write(Encoding.ASCII.GetBytes("OK"), 0, 2);
            request.Response.Close();
            return request.Request.QueryString["action"] + " " + request.Request.QueryString["id"];
        }

        private static void activateTwoTags()
        {
            string[] astrUids = { "04 00 00 00 00 00 01", "04 00 00 00 00 00 02" };
            string strUidFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tag.uid");
            // the stand-in may be reading the file: the tag is presented at the next try
            Action<string> present = strUid => Assert.True(SpinWait.SpinUntil(() =>
            {
                try { File.WriteAllText(strUidFile, strUid); return true; } catch (IOException) { return false; }
            }, 5000));
            present(astrUids[0]);
            Environment.SetEnvironmentVariable("DM_NFC_TAG_UID_FILE", strUidFile);
            NFCReaderController reader = NFCReaderController.getInstance();
            Environment.SetEnvironmentVariable("DM_NFC_TAG_UID_FILE", null);
            Assert.True(reader.setCurrentReader(reader.getNfcReaderAllowed()[0]));
            // two disabled tags as the production leaves them: each new tag is blank until written
            for (int i = 0; i < astrUids.Length; i++)
            {
                present(astrUids[i]);
                Assert.True(SpinWait.SpinUntil(() => reader.readTag().Item1 == null, 5000));
                TagBle tag = (TagBle)TagFactory.getInstance().createInstance(JalnotorTagTechno.Ble, TagBleFactory.KEY_VERSION_4_3_0);
                tag.setProperty(EnuTagFields.BLE_NAME, EnuJsonProperty.VALUE, "T000" + (i + 1));
                Assert.True(reader.writeTag(tag).Item1);
            }

            using (SemaphoreSlim detected = new SemaphoreSlim(0))
            {
                reader.evTagDetected += sender => detected.Release();
                reader.startWatch();
                // the second tag is in the field when watching starts, then the first one is presented
                foreach (int i in new[] { 1, 0 })
                {
                    present(astrUids[i]);
                    Assert.True(detected.Wait(5000));
                    // as NfcTagEnable_evTagDetected: read, write enabled, read back, then the stock update
                    reader.pausetWatch();
                    JalnotorBaseTag tagBase = InteroperableTagFactory.GetBaseTag(reader.readTag().Item1);
                    tagBase.properties.isEnable = true;
                    Assert.True(reader.writeTag(InteroperableTagFactory.GetFromBaseTag(tagBase), null).Item1);
                    Assert.True(TagFactory.getInstance().getEnableState(reader.readTag().Item1, null));
                    Assert.Equal("OK", new WebClient().DownloadString(AppConfiguration.getInstance().SStockServerUrl + "prodarch_ajax.php?action=stock-update&id=" + tagBase.properties.naming.name.value));
                    reader.continuetWatch();
                }
                reader.stoptWatch();
            }
        }
    }
}
