namespace LanlaDor.Model.Production.ProductionLog
{
    /// <summary>
    /// One row of the database export of a production log: a tag and what the production
    /// database keeps of it.
    /// </summary>
    public class LogPrepareForBdd
    {
        public string Name { get; set; } = string.Empty;
        public string Id { get; set; } = string.Empty;
        public string FwVersion { get; set; } = string.Empty;
        public string HwFormat { get; set; } = string.Empty;
        public string Sensor { get; set; } = string.Empty;
        public string ProdTechno { get; set; } = string.Empty;
        public string ProdCommand { get; set; } = string.Empty;
        public string ProdCustomer { get; set; } = string.Empty;
    }
}
