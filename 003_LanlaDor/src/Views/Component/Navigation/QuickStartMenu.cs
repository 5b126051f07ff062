using LanlaDor.Controller.Mapping;

namespace LanlaDor.Views.Component.Navigation
{
    /// <summary>
    /// Delegate for a callback that takes an int code and two native-sized integers and returns an
    /// int.
    /// </summary>
    public delegate int HookProc(int nCode, nint wParam, nint lParam);
}
