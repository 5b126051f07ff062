/*
 * Bundles three untyped slots (configuration tag, values tag and current state object) as settable
 * properties that start null. Readers must cast each value back to its actual type.
 */
namespace LanlaDor.Controller.StateMachine
{
    public class StateMachineStateObject
    {

        private object m_tagConfig;
        private object m_tagValues;
        private object m_oCurrentStateObject;

        public object TagConfig { get => m_tagConfig; set => m_tagConfig = value; }
        public object TagValues { get => m_tagValues; set => m_tagValues = value; }
        public object OCurrentStateObject { get => m_oCurrentStateObject; set => m_oCurrentStateObject = value; }
    }
}
