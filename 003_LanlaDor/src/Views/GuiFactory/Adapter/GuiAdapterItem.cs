namespace LanlaDor.Views.GuiFactory.Adapter
{
    /// <summary>
    /// One field of a configuration screen in a GUI adapter: the component's name and whether it
    /// is shown.
    /// </summary>
    public class GuiAdapterItem
    {
        public string Name { get; set; }

        public bool Visibility { get; set; }
    }
}
