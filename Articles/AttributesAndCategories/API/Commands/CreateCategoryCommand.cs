/*
 * Holds a checked request to create a category by name with an optional external id; bad input
 * throws in the constructor, so no instance exists with invalid values.
 */
using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Command;
using System;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Commands
{
    public sealed class CreateCategoryCommand : ICommand<Object>
    {
        public string Name { get; }
        public int? ExternalId { get; }

        public CreateCategoryCommand(string name, int? externalId = null)
        {
            // Null and whitespace-only names and names over 50 characters are refused.
            if (String.IsNullOrWhiteSpace(name) || name.Length > 50)
            {
                throw new ArgumentOutOfRangeException("Nie można utworzyć kategorii. Nazwa nie może być dłuższa niż 50 znaków i nie może składać się wyłącznie z białych znaków");
            }

            // Null passes here, since comparing null with 0 yields false; 0 and negatives throw.
            if (externalId <= 0)
            {
                throw new ArgumentOutOfRangeException("Nie prawidłowy externalId");
            }

            Name = name;
            ExternalId = externalId;
        }
    }
}
