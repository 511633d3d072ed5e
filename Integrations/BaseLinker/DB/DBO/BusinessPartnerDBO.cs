namespace GALBEVIA.Integrations.BaseLinker.DB.DBO
{
    /// <summary>
    /// This distributor's own partner numbers as stored in the database.
    /// </summary>
    public class BusinessPartnerDBO
    {
        public string MotonetNumber { get; set; }
        public string FiksNumber { get; set; }
    }
}
