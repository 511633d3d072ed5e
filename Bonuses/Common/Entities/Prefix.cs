/*
 * A prefix name, which PrefixComparer compares case-insensitively.
 */
namespace GALBEVIA.Bonuses.Common.Entities
{
    public class Prefix
    {
        public string PrefixName { get; set; }
    }
}
