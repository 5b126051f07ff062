using System.IO;
using LanlaDor.Controller;
using LanlaDor.Controller.StateMachineUpdate;
using Xunit;

namespace DeviceManager.Tests.LanlaDor
{
    [Collection(LanlaDorCollection.NAME)]
    public class ProductionSequenceTests
    {
        private readonly string m_strFolder;

        public ProductionSequenceTests(LanlaDorRoot root)
        {
            // Creating the folder first means open fails only because the file itself is missing.
            m_strFolder = root.StrRoot + "sequences/";
            Directory.CreateDirectory(m_strFolder);
        }

        [Fact]
        public void AMissingFileLeavesTheHeldSequence()
        {
            ProductionController pc = ProductionController.getInstance();
            // The controller is a single instance shared by the collection, so this step is always
            // removed in the finally block.
            pc.addStep(new StateMachineContainer { StrKey = "kept" });
            try
            {
                Assert.False(pc.open(m_strFolder + "none.xml"));
                Assert.True(pc.isStepKeyContained("kept"));
            }
            finally
            {
                pc.removeStep("kept");
            }
        }
    }
}
