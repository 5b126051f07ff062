namespace LanlaDor.Model.Production
{
    /// <summary>
    /// The production function "production statistics" as the production wizard hands it on:
    /// its mapping object opens the statistics page (UcProductionStatistics).
    /// </summary>
    public class StatisticsProduction
    {
    }
}
