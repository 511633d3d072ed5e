/*
 * Attaches a fixed display string to a target, read back through StringReprezentation or ToString;
 * the constructor sets it once and nothing can change it afterwards.
 */
using System;

namespace GALBEVIA.Integrations.BaseLinker.Common.Attributes
{
    public class EnumStringValueAttribute : Attribute
    {
        readonly string _stringReprezentation;

        public string StringReprezentation
        {
            get { return _stringReprezentation; }
        }
        
        public EnumStringValueAttribute(string stringRepresentation)
        {
            _stringReprezentation = stringRepresentation;
        }

        public override string ToString()
        {
            return StringReprezentation;
        }
    }
}
