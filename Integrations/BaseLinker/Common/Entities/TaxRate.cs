/*
 * Pairs a tax rate's display name with its integer value; the debugger shows both through
 * DebuggerDisplay.
 */
using System.Diagnostics;

namespace GALBEVIA.Integrations.BaseLinker.Common.Entities
{
    [DebuggerDisplay("Name, Value => {Name}, {Value}")]
    public class TaxRate
    {
        /// <summary>
        /// Tax Rate name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Tax Rate value
        /// </summary>
        public int Value { get; set; }

        public TaxRate()
        {
        }

        /// <summary>
        /// Sets both values at once; neither is validated.
        /// </summary>
        public TaxRate(string name, int value)
        {
            this.Name  = name;
            this.Value = value;
        }
    }
}
