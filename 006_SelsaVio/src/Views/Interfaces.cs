namespace SelsaVio.Views
{
    /// <summary>
    /// Implementers must be able to run update() again after release().
    /// </summary>
    public interface IUpdateComponent   // Interface that derived user controls must implement
    {
        void update();   // Updates the control on view when this interface is called
        void release();  // Releases the bindings from the control
    }
}
