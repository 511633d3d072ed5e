/*
 * Rule that fails when a string contains a listed forbidden character, any control character, or
 * any whitespace other than a space or tab. AttributeImport applies it to category and attribute
 * names.
 */
using System.Linq;
using GALBEVIA.Articles.AttributesAndCategories.Service.ValidationRules.Interface;

namespace GALBEVIA.Articles.AttributesAndCategories.Service.ValidationRules.Rules
{
    public class ObjectCannotContainInvalidCharacters : IValidationRule
    {
        private readonly string _objectName;
        private readonly string _objectNameDescription;
        private readonly char[] _notAcceptableCharacters;

        public ObjectCannotContainInvalidCharacters(string objectName, string objectNameDescription, char[] notAcceptableCharacters = null)
        {
            _objectName = objectName;
            _objectNameDescription = objectNameDescription;
            // A null list falls back to line feed and carriage return. Both are also control
            // characters, so the second test in IsBroken would catch them anyway.
            if (notAcceptableCharacters == null)
                notAcceptableCharacters = new char[] { '\n', '\r' };
            _notAcceptableCharacters = notAcceptableCharacters;
        }

        public string ValidationMessage => _objectNameDescription + " zawiera niedopuszczalne znaki";

        /// <summary>
        /// "Akumulator" passes. "Akumulator\n" fails on the forbidden list. A non-breaking space
        /// fails the third test, since it is whitespace but neither ' ' nor '\t'. Tab is exempt
        /// from that third test but still counts for char.IsControl, so in effect a plain space is
        /// the only whitespace allowed.
        /// </summary>
        public bool IsBroken()
        {
            if (_objectName.IndexOfAny(_notAcceptableCharacters) == -1 
                && !_objectName.Any(c => char.IsControl(c)) 
                && !_objectName.Where(c=>c!=' ' && c!='\t').Any(c=>char.IsWhiteSpace(c)))
                return false;
            else
                return true;
        }
    }
}
