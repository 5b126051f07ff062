using System;
using System.Diagnostics;
using System.Threading;
using JalnotorCommunicationLibrary.Nfc.NfcReader;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V200;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.StateMachine;
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller.StateMachine.BluePuck;
using LanlaDor.Controller.StateMachine.Common;
using LanlaDor.Controller.StateMachine.Elason;
using LanlaDor.Controller.StateMachine.Quuppa;
using LanlaDor.Controller.StateMachine.Wirepas;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Controller.StateMachineUpdate.Common;
using LanlaDor.Model;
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
        private readonly ProductionController m_production = ProductionController.getInstance();

        /// <summary>
        /// A disabled BLE tag on the reader, the same tag as the production's next tag, and an
        /// enable step in a batch container holding its key.
        /// </summary>
        private SmiBluePuckTagEnableNfc prepare(string strPrefix, out int iKey)
        {
            Assert.True(m_reader.setCurrentReader(m_reader.getNfcReaderAllowed()[0]));
            TagBle tag = (TagBle)TagFactory.getInstance().createInstance(JalnotorTagTechno.Ble, TagBleFactory.KEY_VERSION_4_3_0);
            tag.setProperty(EnuTagFields.BLE_NAME, EnuJsonProperty.VALUE, "P0001");
            Assert.True(m_reader.writeTag(tag).Item1);

            m_tags.clearTags();
            m_tags.addNewTag(tag);
            iKey = m_tags.getNextTagKey();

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

                Assert.Equal(StateMachineErrors.I_ERROR_KO, enable.StartProcess());
                Assert.Equal(EnuStateRunning.state_activeWithError, enable.getRunningState());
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
                m_tags.getTagFromKey(iKey).prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedUnvalid;
                m_tags.getTagFromKey(iKey).prodResult.CurrentSmi = "failed-other";

                Assert.Equal(StateMachineErrors.I_ERROR_OK, enable.StartProcess());
                Stopwatch watch = Stopwatch.StartNew();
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

        /// <summary>
        /// A configuration step in a batch of two tags has no one tag to configure: it fails at
        /// its start.
        /// </summary>
        [Theory]
        [InlineData(typeof(SmiElasonConfigurationNfc))]
        [InlineData(typeof(SmiBluePuckConfigurationNfc))]
        [InlineData(typeof(SmiWirepasConfigureNfc))]
        public void AConfigurationStepInABatchOfTwoTagsFailsAtItsStart(Type type)
        {
            m_tags.clearTags();
            m_tags.addNewTag(TagFactory.getInstance().createInstance(JalnotorTagTechno.Ble, TagBleFactory.KEY_VERSION_4_3_0));
            m_tags.addNewTag(TagFactory.getInstance().createInstance(JalnotorTagTechno.Ble, TagBleFactory.KEY_VERSION_4_3_0));
            StateMachineContainer container = new StateMachineContainer { StrKey = "two-c", ERepeatCondition = EnuContainerRepeatCondition.Batch };
            container.TagBatch.liTagKeys.Add(m_tags.getNextTagKey());
            container.TagBatch.liTagKeys.Add(m_tags.getNextTagKey());
            StateMachineItem step = (StateMachineItem)Activator.CreateInstance(type);
            step.StrKey = "two-configure";
            step.StrKeyParent = "two-c";
            step.EParallelStateMachine = EnuParallelStateMachine.Main;
            step.OMapItem = new ObjectMapItem { EAssociatedtechno = EnuAvailableTechno.Nfc, StrObjectName = m_reader.getNfcReaderAllowed()[0] };
            m_production.addStep(container);
            m_production.addStep(step);
            try
            {
                Assert.Equal(StateMachineErrors.I_ERROR_KO, step.StartProcess());
                Assert.Equal(EnuStateRunning.state_activeWithError, step.getRunningState());
            }
            finally
            {
                m_production.removeStep("two-c");
                m_tags.clearTags();
            }
        }

        /// <summary>
        /// A synchronisation step in a batch whose one tag is rejected, after a step that has
        /// not finished.
        /// </summary>
        private SmiSynchronisation prepareSynchronisation(string strPrefix, ProdResult.EnuProdResultState eState)
        {
            m_tags.clearTags();
            m_tags.addNewTag(TagFactory.getInstance().createInstance(JalnotorTagTechno.Ble, TagBleFactory.KEY_VERSION_4_3_0));
            int iKey = m_tags.getNextTagKey();
            m_tags.getTagFromKey(iKey).prodResult.ResultState = eState;
            StateMachineContainer container = new StateMachineContainer { StrKey = strPrefix + "-c", ERepeatCondition = EnuContainerRepeatCondition.Batch };
            container.TagBatch.liTagKeys.Add(iKey);
            SmiSynchronisation synchronisation = new SmiSynchronisation { StrKey = strPrefix + "-sync", StrKeyParent = strPrefix + "-c", EParallelStateMachine = EnuParallelStateMachine.Main, LKeyPrevious = { strPrefix + "-previous" } };
            synchronisation.INumTagTransfo = 1;
            m_production.addStep(container);
            m_production.addStep(new SmiDisplayuserMessage { StrKey = strPrefix + "-previous", StrKeyParent = strPrefix + "-c", EParallelStateMachine = EnuParallelStateMachine.Main });
            m_production.addStep(synchronisation);
            return synchronisation;
        }

        private static EnuStateRunning waitEnd(StateMachineStep step)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (step.getRunningState().Equals(EnuStateRunning.state_running) && watch.ElapsedMilliseconds < 20000)
                Thread.Sleep(20);
            return step.getRunningState();
        }

        [Fact]
        public void ASynchronisationOfRejectedTagsWaitsForThePreviousStep()
        {
            SmiSynchronisation synchronisation = prepareSynchronisation("sync-rejected", ProdResult.EnuProdResultState.RejectedByUser);
            try
            {
                Assert.Equal(StateMachineErrors.I_ERROR_OK, synchronisation.StartProcess());
                Thread.Sleep(4000);
                Assert.Equal(EnuStateRunning.state_running, synchronisation.getRunningState());
                // the previous step gone, nothing is left to wait for
                m_production.removeStep("sync-rejected-previous");
                Assert.Equal(EnuStateRunning.state_finish, waitEnd(synchronisation));
            }
            finally
            {
                m_production.removeStep("sync-rejected-c");
                m_tags.clearTags();
            }
        }

        [Fact]
        public void ACancelledSynchronisationEndsWithAnError()
        {
            SmiSynchronisation synchronisation = prepareSynchronisation("sync-cancel", ProdResult.EnuProdResultState.Pending);
            try
            {
                Assert.Equal(StateMachineErrors.I_ERROR_OK, synchronisation.StartProcess());
                Assert.Equal(StateMachineErrors.I_ERROR_OK, synchronisation.cancel());
                Assert.Equal(EnuStateRunning.state_finishWithError, waitEnd(synchronisation));
                Assert.False(synchronisation.isConditionSucceed());
            }
            finally
            {
                m_production.removeStep("sync-cancel-c");
                m_tags.clearTags();
            }
        }

        /// <summary>
        /// A Quuppa disable step started again on the batch's next tag while its run on the first
        /// tag still waits for that tag: the cancelled run settles the first tag, and the restart
        /// disables the next one.
        /// </summary>
        [Fact]
        public void AQuuppaDisableStartedAgainWhileBusySettlesEachTag()
        {
            Assert.True(m_reader.setCurrentReader(m_reader.getNfcReaderAllowed()[0]));
            m_tags.clearTags();
            int[] aiKeys = new int[2];
            for (int i = 0; i < 2; i++)
            {
                TagQp tag = (TagQp)TagFactory.getInstance().createInstance(JalnotorTagTechno.Quuppa, TagQpFactory.KEY_VERSION_1_1_0);
                tag.setProperty(EnuTagQpFields.Enable, EnuJsonProperty.VALUE, 1);
                tag.setProperty(EnuTagQpFields.ACC, EnuJsonProperty.VALUE, 1);
                tag.setProperty(EnuTagQpFields.MacAddr, EnuJsonProperty.VALUE, "00000000000" + i);
                m_tags.addNewTag(tag);
                aiKeys[i] = m_tags.getNextTagKey();
                m_tags.AssociateIdentifier(aiKeys[i], "00000000000" + i);
            }
            StateMachineContainer container = new StateMachineContainer { StrKey = "qp-busy-c", ERepeatCondition = EnuContainerRepeatCondition.Batch };
            container.TagBatch.liTagKeys.Add(aiKeys[0]);
            SmiQuuppaTagDisableNfc disable = new SmiQuuppaTagDisableNfc { StrKey = "qp-busy-disable", StrKeyParent = "qp-busy-c", EParallelStateMachine = EnuParallelStateMachine.Main };
            ManualResetEvent completed = new ManualResetEvent(false);
            disable.evProgressCompleted += (strKey, bResult, oEvent) => completed.Set();
            m_production.addStep(container);
            m_production.addStep(disable);
            try
            {
                // the first tag, held by another step, keeps the first run busy
                m_tags.getTagFromKey(aiKeys[0]).mutTag.WaitOne();
                Assert.Equal(StateMachineErrors.I_ERROR_OK, disable.StartProcess());
                container.TagBatch.liTagKeys[0] = aiKeys[1];
                Assert.Equal(StateMachineErrors.I_ERROR_WORKER_BUSY_CANCEL_FAILED, disable.StartProcess());
                m_tags.getTagFromKey(aiKeys[0]).mutTag.ReleaseMutex();

                Assert.True(completed.WaitOne(20000));
                Assert.Equal(ProdResult.EnuProdResultState.ProcessedUnvalid, m_tags.getTagFromKey(aiKeys[0]).prodResult.ResultState);
                Assert.Equal(ProdResult.EnuProdResultState.ProcessedValid, m_tags.getTagFromKey(aiKeys[1]).prodResult.ResultState);
            }
            finally
            {
                m_production.removeStep("qp-busy-c");
                m_tags.clearTags();
            }
        }
    }
}
