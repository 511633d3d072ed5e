/*
 * Holds a prefix name whose text form is that name alone.
 */
namespace GALBEVIA.Bonuses.UI.Models
{
    public class PrefixUI
    {
        public string PrefixName { get; set; }
        /// <summary>
        /// Returns PrefixName as is, so it gives null while unset.
        /// </summary>
        public override string ToString()
        {
            return PrefixName;
        }
    }
}
