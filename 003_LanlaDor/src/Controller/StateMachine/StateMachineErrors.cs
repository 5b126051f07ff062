/*
 * Integer result codes for state machine operations, zero meaning OK, held as static readonly
 * fields rather than compile-time constants.
 */
namespace LanlaDor.Controller.StateMachine
{
    public class StateMachineErrors
    {
        public static readonly int I_ERROR_OK = 0;
        public static readonly int I_ERROR_KO = 1;
        public static readonly int I_ERROR_WORKER_BUSY_CANCEL_FAILED = 2;
        public static readonly int I_ERROR_TYPE_INPUT_PARAMETERS = 3;
        public static readonly int I_ERROR_MAP_ITEM_IS_NOT_DEFINE = 4;

        public StateMachineErrors()
        {

        }
    }
}
