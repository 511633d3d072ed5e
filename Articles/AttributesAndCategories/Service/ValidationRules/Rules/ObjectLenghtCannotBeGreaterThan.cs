/*
 * Rule that fails when a string is longer than a maximum. The limit itself is allowed: with 50, a
 * 50-character name passes and a 51-character one fails. Length counts UTF-16 code units, so a
 * character outside the Basic Multilingual Plane counts as two.
 */
using GALBEVIA.Articles.AttributesAndCategories.Service.ValidationRules.Interface;

namespace GALBEVIA.Articles.AttributesAndCategories.Service.ValidationRules.Rules
{
    public class ObjectLenghtCannotBeGreaterThan : IValidationRule
    {
        private readonly string _objectName;
        private readonly string _objectNameDescription;
        private readonly int _maxInclusiveLenght;

        /// <summary>
        /// Arguments come in the order value, limit, description, whereas the other rules take the
        /// description second.
        /// </summary>
        public ObjectLenghtCannotBeGreaterThan(string objectName, int maxInclusilveLenght, string objectNameDescription)
        {
            _objectName = objectName;
            _objectNameDescription = objectNameDescription;
            _maxInclusiveLenght = maxInclusilveLenght;
        }

        public string ValidationMessage => $"{_objectNameDescription} nie może przekraczać {_maxInclusiveLenght} znaków.";

        public bool IsBroken()
        {
            if (_objectName.Length <= _maxInclusiveLenght)
                return false;
            else
                return true;
        }
    }
}
