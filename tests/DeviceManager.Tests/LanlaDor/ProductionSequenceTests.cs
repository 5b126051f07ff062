using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalnotorTagClassLibrary.JalnotorTags;
using LanlaDor.Controller;
using LanlaDor.Controller.StateMachine.BluePuck;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Controller.StateMachineUpdate.Common;
using Xunit;

namespace DeviceManager.Tests.LanlaDor
{
    [Collection(LanlaDorCollection.NAME)]
    public class ProductionSequenceTests
    {
        private readonly string m_strFolder;

        public ProductionSequenceTests(LanlaDorRoot root)
        {
            m_strFolder = root.StrRoot + "sequences/";
            Directory.CreateDirectory(m_strFolder);
        }

        [Fact]
        public void ASavedSequenceOpensAgainWithItsSteps()
        {
            ProductionController pc = ProductionController.getInstance();
            pc.Header.StrStateMachineName = "enable-and-lock";
            pc.Header.StrStateMachineKey = string.Empty;
            pc.ETechno = JalnotorTagTechno.Ble;

            StateMachineContainer container = new StateMachineContainer { StrKey = "seq-c", ERepeatCondition = EnuContainerRepeatCondition.Batch };
            SmiBluePuckTagEnableNfc enable = new SmiBluePuckTagEnableNfc { StrKey = "seq-enable", StrKeyParent = "seq-c" };
            SmiLockTag lockTag = new SmiLockTag { StrKey = "seq-lock", StrKeyParent = "seq-c", LKeyPrevious = new List<string> { "seq-enable" } };
            enable.LKeyNext.Add("seq-lock");
            container.addStateMachineStep("seq-enable");
            container.addStateMachineStep("seq-lock");
            pc.addStep(container);
            pc.addStep(enable);
            pc.addStep(lockTag);

            Assert.True(pc.save(m_strFolder));
            string strFile = m_strFolder + "enable-and-lock." + ProductionController.FILE_EXTENTION;
            Assert.True(File.Exists(strFile));

            pc.removeStep("seq-c");
            Assert.True(pc.open(strFile));

            Assert.Equal(new[] { "seq-c", "seq-enable", "seq-lock" }, pc.getStepsKey().Where(k => k.StartsWith("seq-")).ToArray());
            Assert.IsType<SmiBluePuckTagEnableNfc>(pc.getStepFromKey("seq-enable"));
            Assert.IsType<SmiLockTag>(pc.getStepFromKey("seq-lock"));
            Assert.Equal(new[] { "seq-lock" }, pc.getStepFromKey("seq-enable").LKeyNext);
            Assert.Equal(EnuContainerRepeatCondition.Batch, ((StateMachineContainer)pc.getStepFromKey("seq-c")).ERepeatCondition);
            Assert.Equal(new[] { "seq-enable", "seq-lock" }, ((StateMachineContainer)pc.getStepFromKey("seq-c")).getStepList());
            Assert.Equal(JalnotorTagTechno.Ble, pc.ETechno);
        }

        [Fact]
        public void AMissingFileLeavesTheHeldSequence()
        {
            ProductionController pc = ProductionController.getInstance();
            pc.addStep(new StateMachineContainer { StrKey = "kept" });

            Assert.False(pc.open(m_strFolder + "none.xml"));
            Assert.True(pc.isStepKeyContained("kept"));
            pc.removeStep("kept");
        }
    }
}
