/*
 * Holds a checked request to create an attribute under a category, with an optional external id,
 * and implements the result-returning form of ICommand.
 */
using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Command;
using System;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Commands
{
    public sealed class CreateAttributeCommand : ICommand<Object>
    {
        public string Name { get; }
        public int CategoryId { get; }
        public int? ExternalId { get; }

        public CreateAttributeCommand(string name, int categoryId, int? externalId = null)
        {
            // The whitespace check runs before Length is read, so a null name throws this
            // exception too. Fifty characters pass, fifty-one fail.
            if (String.IsNullOrWhiteSpace(name) || name.Length > 50)
            {
                throw new ArgumentOutOfRangeException("Nie można utworzyć atrybutu. Nazwa Atrybutu nie może być dłuższa niż 50 znaków i nie może składać się wyłącznie z białych znaków");
            }
            
            // Checked after the name, so an invalid name is reported even when the category id is
            // also wrong.
            if (categoryId <= 0)
            {
                throw new ArgumentOutOfRangeException("Nie prawidłowy Id Kategorii");
            }
            
            // externalId is optional: null skips this check because the lifted comparison yields
            // false, while 0 or any negative value throws.
            if (externalId <= 0)
            {
                throw new ArgumentOutOfRangeException("Nie prawidłowy externalId");
            }

            Name = name;
            CategoryId = categoryId;
            ExternalId = externalId;
        }
    }
}
