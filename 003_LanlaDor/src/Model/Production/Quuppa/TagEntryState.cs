namespace LanlaDor.Model.Production.Quuppa
{
    /// <summary>
    /// A tag of the Quuppa input file during a production: whether a tag of the run took it
    /// (isInProduction) and whether it was recorded (isDone).
    /// </summary>
    public class TagEntryState
    {
        public TagEntry tagEntry = new TagEntry();
        public bool isInProduction = false;
        public bool isDone = false;

        public TagEntryState()
        {
        }

        public TagEntryState(TagEntry entry)
        {
            tagEntry = entry;
        }
    }
}
