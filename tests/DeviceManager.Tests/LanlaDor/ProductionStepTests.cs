using System.Diagnostics;
using System.Threading;
using JalnotorCommunicationLibrary.Nfc.NfcReader;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V200;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using LanlaDor.Controller;
using LanlaDor.Controller.StateMachine;
using LanlaDor.Controller.StateMachine.BluePuck;
using LanlaDor.Controller.StateMachineUpdate;
using Xunit;

namespace DeviceManager.Tests.LanlaDor
{
    /// <summary>
    /// A production step run on the tag presented to the NFC reader stand-in, as the mass
    /// production runs it: inside a batch container holding the tag's key. (The lock and disable
    /// steps report their progress with a WPF control's enum, so they cannot run here.)
    /// </summary>
    [Collection(LanlaDorCollection.NAME)]
    public class ProductionStepTests
    {
        private readonly NFCReaderController m_reader = NFCReaderController.getInstance();
        private readonly TagProductionController m_tags = TagProductionController.getInstance();
        /// <summary>
        /// These are single instances shared by every test in the collection, so each test clears
        /// its tags and removes its container in a finally block.
        /// </summary>
        private readonly ProductionController m_production = ProductionController.getInstance();

        /// <summary>
        /// A disabled BLE tag on the reader, the same tag as the production's next tag, and an
        /// enable step in a batch container holding its key.
        /// </summary>
        private SmiBluePuckTagEnableNfc prepare(string strPrefix, out int iKey)
        {
            // writeTag and readTag act on the selected reader, so it is set before the tag is
            // written.
            Assert.True(m_reader.setCurrentReader(m_reader.getNfcReaderAllowed()[0]));
            TagBle tag = (TagBle)TagFactory.getInstance().createInstance(JalnotorTagTechno.Ble, TagBleFactory.KEY_VERSION_4_3_0);
            tag.setProperty(EnuTagFields.BLE_NAME, EnuJsonProperty.VALUE, "P0001");
            Assert.True(m_reader.writeTag(tag).Item1);

            // Clearing the tag list first makes getNextTagKey return the key of the tag just
            // added.
            m_tags.clearTags();
            m_tags.addNewTag(tag);
            iKey = m_tags.getNextTagKey();

            // The enable step joins this Batch container through StrKeyParent, and the container's
            // batch lists the tag's key.
            StateMachineContainer container = new StateMachineContainer { StrKey = strPrefix + "-c", ERepeatCondition = EnuContainerRepeatCondition.Batch };
            container.TagBatch.liTagKeys.Add(iKey);
            SmiBluePuckTagEnableNfc enable = new SmiBluePuckTagEnableNfc { StrKey = strPrefix + "-enable", StrKeyParent = strPrefix + "-c", EParallelStateMachine = EnuParallelStateMachine.Main };
            m_production.addStep(container);
            m_production.addStep(enable);
            return enable;
        }

        [Fact]
        public void ATagRejectedByTheUserIsNotEnabled()
        {
            SmiBluePuckTagEnableNfc enable = prepare("rejected", out int iKey);
            try
            {
                m_tags.getTagFromKey(iKey).prodResult.ResultState = ProdResult.EnuProdResultState.RejectedByUser;

                // A tag the user rejected is refused at start with KO, so no run begins and there
                // is nothing to wait for.
                Assert.Equal(StateMachineErrors.I_ERROR_KO, enable.StartProcess());
                Assert.Equal(EnuStateRunning.state_activeWithError, enable.getRunningState());
                // The tag is read back from the reader to check that its enable state has not
                // changed.
                Assert.False(TagFactory.getInstance().getEnableState(m_reader.readTag().Item1, null));
            }
            finally
            {
                m_production.removeStep("rejected-c");
                m_tags.clearTags();
            }
        }

        [Fact]
        public void ATagFailedByAnotherStepIsNotEnabled()
        {
            SmiBluePuckTagEnableNfc enable = prepare("failed", out int iKey);
            try
            {
                // The tag is marked invalid by a different step (CurrentSmi names another key).
                m_tags.getTagFromKey(iKey).prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedUnvalid;
                m_tags.getTagFromKey(iKey).prodResult.CurrentSmi = "failed-other";

                // Unlike a rejected tag, this start is accepted and the failure shows only once
                // the run ends.
                Assert.Equal(StateMachineErrors.I_ERROR_OK, enable.StartProcess());
                Stopwatch watch = Stopwatch.StartNew();
                // Polls every 20 ms for up to 20 s. On timeout the loop also exits, and the next
                // assert then fails on the state left running.
                while (enable.getRunningState().Equals(EnuStateRunning.state_running) && watch.ElapsedMilliseconds < 20000)
                    Thread.Sleep(20);
                Assert.Equal(EnuStateRunning.state_activeWithError, enable.getRunningState());
                Assert.False(TagFactory.getInstance().getEnableState(m_reader.readTag().Item1, null));
            }
            finally
            {
                m_production.removeStep("failed-c");
                m_tags.clearTags();
            }
        }
    }
}
