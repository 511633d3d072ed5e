/*
 * Identifies a contractor by a numeric id and a display name.
 */
namespace GALBEVIA.Bonuses.Common.Entities
{
    public class ContractorBase
    {
        public int ContractorId { get; set; }
        public string ContractorName { get; set; }
    }
}
