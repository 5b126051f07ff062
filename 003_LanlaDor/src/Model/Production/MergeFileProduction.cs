namespace LanlaDor.Model.Production
{
    /// <summary>
    /// The production function "merge production files" as the production wizard hands it on:
    /// its mapping object opens the merge page (UcProductionMergeFile).
    /// </summary>
    public class MergeFileProduction
    {
    }
}
