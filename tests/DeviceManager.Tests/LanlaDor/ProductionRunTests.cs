using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using JalnotorCommunicationLibrary.Nfc.NfcReader;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V200;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using LanlaDor.Controller;
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller.StateMachine.BluePuck;
using LanlaDor.Controller.StateMachine.Common;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Model;
using LanlaDor.Model.Production;
using Xunit;

namespace DeviceManager.Tests.LanlaDor
{
    /// <summary>
    /// A saved sequence run as the mass production runs it (UcMassProduction): a batch container
    /// that reads then enables each tag on the NFC reader stand-in, then a message step, with the
    /// operator pressing Next as goToNextStep does.
    /// </summary>
    [Collection(LanlaDorCollection.NAME)]
    public class ProductionRunTests
    {
        private readonly string m_strFolder;
        /// <summary>
        /// The controller is a singleton shared by every test in the collection, so each test
        /// removes its steps at the end.
        /// </summary>
        private readonly ProductionController m_production = ProductionController.getInstance();

        public ProductionRunTests(LanlaDorRoot root)
        {
            // A per-run folder for the saved sequence and the record.
            m_strFolder = root.StrRoot + "run/";
            Directory.CreateDirectory(m_strFolder);
        }

        /// <summary>
        /// A disabled BLE tag of the name on the reader.
        /// </summary>
        private static TagBle presentTag(string strName)
        {
            TagBle tag = (TagBle)TagFactory.getInstance().createInstance(JalnotorTagTechno.Ble, TagBleFactory.KEY_VERSION_4_3_0);
            tag.setProperty(EnuTagFields.BLE_NAME, EnuJsonProperty.VALUE, strName);
            Assert.True(NFCReaderController.getInstance().writeTag(tag).Item1);
            return tag;
        }

        /// <summary>
        /// Polls every 20 ms for up to 20 s. The step is returned even if it is still running, and
        /// the asserts then fail.
        /// </summary>
        private StateMachineStep waitRun(string strKey)
        {
            StateMachineStep step = m_production.getStepFromKey(strKey);
            Stopwatch watch = Stopwatch.StartNew();
            while (step.getRunningState().Equals(EnuStateRunning.state_running) && watch.ElapsedMilliseconds < 20000)
                Thread.Sleep(20);
            return step;
        }

        /// <summary>
        /// The operator presses Next once the step has run: the step shown next is returned.
        /// </summary>
        private string next(string strKey)
        {
            StateMachineStep step = waitRun(strKey);
            // The tag result is taken before the step is marked done.
            m_production.updateTagResult(strKey);
            (step as StateMachineItem).updateRunningState(true);
            // The next step is read before the request, because the request moves the sequence
            // past this step.
            string strShown = m_production.getNextMainStep(strKey);
            m_production.nextStepRequest(strKey);
            return strShown;
        }

        [Fact]
        public void TwoTagsRunThroughTheSequenceToItsEnd()
        {
            // The first allowed reader is the one the steps are mapped to below.
            NFCReaderController.getInstance().setCurrentReader(NFCReaderController.getInstance().getNfcReaderAllowed()[0]);
            // The record listed in LstrRecords is a JSON copy of the first tag presented.
            File.WriteAllText(m_strFolder + "record.json", TagFactory.getInstance().getJson(presentTag("RECORD")));

            m_production.Header.StrStateMachineName = "two-tags";
            m_production.Header.StrStateMachineKey = string.Empty;
            m_production.LstrRecords = new List<string> { m_strFolder + "record.json" };
            StateMachineContainer top = new StateMachineContainer { StrKey = "rt", ERepeatCondition = EnuContainerRepeatCondition.None };
            // The batch repeats its read-and-enable pair for each tag, then leads to the message
            // step.
            StateMachineContainer batch = new StateMachineContainer { StrKey = "rt-b", StrKeyParent = "rt", IDepth = 1, ERepeatCondition = EnuContainerRepeatCondition.Batch, LKeyNext = { "rt-msg" } };
            StateMachineStep[] steps =
            {
                top, batch,
                new SmiBluePuckConfigurationNfc { StrKey = "rt-read", StrKeyParent = "rt-b", IDepth = 2, LKeyNext = { "rt-enable" } },
                new SmiBluePuckTagEnableNfc { StrKey = "rt-enable", StrKeyParent = "rt-b", IDepth = 2, LKeyPrevious = { "rt-read" } },
                new SmiDisplayuserMessage { StrKey = "rt-msg", StrKeyParent = "rt", IDepth = 1, LKeyPrevious = { "rt-b" } },
            };
            foreach (StateMachineStep step in steps)
            {
                // All steps run on the main state machine.
                step.EParallelStateMachine = EnuParallelStateMachine.Main;
                m_production.addStep(step);
            }
            // save names the file after StrStateMachineName, so it is opened back as two-tags.xml.
            Assert.True(m_production.save(m_strFolder));
            Assert.True(m_production.open(m_strFolder + "two-tags.xml"));
            Assert.True(m_production.checkTagConfiguration());
            // the reader chosen in the wizard, none on the Programmers page
            foreach (string strKey in new[] { "rt-read", "rt-enable" })
                ((StateMachineItem)m_production.getStepFromKey(strKey)).OMapItem = new ObjectMapItem { EAssociatedtechno = EnuAvailableTechno.Nfc, StrObjectName = NFCReaderController.getInstance().getNfcReaderAllowed()[0] };
            // The reader is released so the steps can take it when they run.
            NFCReaderController.getInstance().release();

            // as UcMassProduction.setMassProductionInformations starts the production
            MassProduction infos = new MassProduction();
            // Two tags are to be produced, so the batch runs twice.
            infos.Informations.UiNumberTagToProduce = 2;
            // Names are the prefix plus a number from 1 padded to 2 digits: VRF01, then VRF02.
            infos.Informations.TagBluetoothEntry.LVariableSpecific.Add(new IncrementalVariableSpecific { StrPrefix = "VRF", UiStartId = 1, ILength = 2 });
            m_production.CurrentInfo.clone(infos);
            // The tag names are fixed before the tag configuration is saved and the run starts.
            m_production.initItemEvents();
            TagProductionController.getInstance().BNoMoreTag = false;
            m_production.feetTagFormat();
            m_production.updateMainBleIncrementalVariable();
            m_production.saveTagConfig();
            m_production.setProductionRunning(true);
            bool bFinished = false;
            m_production.evProductionControllerFinished += (sender, bShow) => bFinished = true;
            List<string> lstrTitles = new List<string>();
            ProductionControllerUpdateTitleEventHandler title = (sender, strTitle) => lstrTitles.Add(strTitle);
            m_production.evProductionControllerUpdateTitle += title;
            try
            {
                string strShown = m_production.getNextItemToDo("rt");
                m_production.getThreadSafe("rt").StartProcess();
                m_production.releaseThreadSafe();

                List<string> lstrWritten = new List<string>();
                // The first pass puts the second tag, P0002, on the reader. The second pass has no
                // tag left to present.
                foreach (string strNextTag in new[] { "P0002", null })
                {
                    Assert.Equal("rt-read", strShown);
                    strShown = next(strShown);
                    Assert.Equal("rt-enable", strShown);
                    // Enabling must finish before the tag is read back.
                    waitRun(strShown);
                    // Each pass records two names, so Count / 2 is the tag index: 0, then 1.
                    lstrWritten.Add(TagProductionController.getInstance().getTagName(lstrWritten.Count / 2));
                    // After enabling, the reader holds the incremental name, not the presented
                    // one.
                    lstrWritten.Add(((TagBle)NFCReaderController.getInstance().readTag().Item1).properties.Name.value.ToString());
                    if (strNextTag != null)
                        presentTag(strNextTag);
                    strShown = next(strShown);
                }
                Assert.Equal(new[] { "VRF01", "VRF01", "VRF02", "VRF02" }, lstrWritten);
                // One title is raised per tag, carrying its name.
                Assert.Equal(new[] { "VRF01", "VRF02" }, lstrTitles);
                Assert.Equal("rt-msg", strShown);
                // Past the last step there is no next step, and by then the finished event has
                // fired.
                Assert.Null(next(strShown));
                Assert.True(bFinished);
            }
            finally
            {
                // Cleanup leaves the shared singleton usable for the next test.
                m_production.evProductionControllerUpdateTitle -= title;
                m_production.removeStep("rt");
                m_production.clearTags();
            }
        }

        [Fact]
        public void ATimeoutContainerRunAgainHoldsEachTagOnce()
        {
            StateMachineContainer timed = new StateMachineContainer { StrKey = "to", ERepeatCondition = EnuContainerRepeatCondition.Timeout, EParallelStateMachine = EnuParallelStateMachine.Main };
            m_production.addStep(timed);
            m_production.addStep(new SmiDisplayuserMessage { StrKey = "to-msg", StrKeyParent = "to", IDepth = 1, EParallelStateMachine = EnuParallelStateMachine.Main });
            timed.addStateMachineStep("to-msg");
            // Two tags give the container room for a second run.
            m_production.CurrentInfo.Informations.UiNumberTagToProduce = 2;
            try
            {
                m_production.getThreadSafe("to").StartProcess();
                m_production.releaseThreadSafe();
                // the operator leaves the message: the container, its timeout not reached, runs again
                Assert.Equal("to-msg", next("to-msg"));
                // After the second run the batch holds tag 0 and tag 1, each once.
                Assert.Equal(new[] { 0, 1 }, timed.TagBatch.liTagKeys);
            }
            finally
            {
                m_production.removeStep("to");
            }
        }
    }
}
