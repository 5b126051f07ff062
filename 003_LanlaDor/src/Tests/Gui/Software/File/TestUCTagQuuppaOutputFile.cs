/*
 * Wraps a new UcTtQuuppaOutputFile control as a GUI test with a non-null empty target; running it
 * simply returns true.
 */
using LanlaDor.Views.Production.TesterTools;

namespace LanlaDor.Tests.Gui.Software.File
{
    public class TestUcTagQuuppaOutputFile : TestGuiObject
    {
        public TestUcTagQuuppaOutputFile()
        {
           setComponent(new UcTtQuuppaOutputFile(), string.Empty);
        }

        public override bool startTestingInherit()
        {
            return true;
        }
    }
}
