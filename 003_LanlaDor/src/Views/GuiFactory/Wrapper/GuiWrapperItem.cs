namespace LanlaDor.Views.GuiFactory.Wrapper
{
    /// <summary>
    /// One editable property of a designed component, shown in the property grid under its group.
    /// </summary>
    public class GuiWrapperItem
    {
        public string GroupName { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }
    }
}
