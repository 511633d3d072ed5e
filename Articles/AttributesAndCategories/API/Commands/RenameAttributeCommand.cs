/*
 * Carries an attribute id and its new name; the constructor requires a positive id and a non-blank
 * name of at most 50 characters.
 */
using System;
using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Command;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Commands
{
    public sealed class RenameAttributeCommand : ICommand
    {
        public int Id { get; }
        public string Name { get; }

        public RenameAttributeCommand(int id, string name)
        {
            // Zero is refused along with negatives, so 1 is the smallest valid id.
            if(id <= 0)
            {
                throw new ArgumentOutOfRangeException("Nie prawidłowy Id Atrybutu");
            }

            // The id is checked first; a null name then throws this exception, before Length is
            // read.
            if (String.IsNullOrWhiteSpace(name) || name.Length > 50)
            {
                throw new ArgumentOutOfRangeException("Nie można zmienić nazwy atrybutu. Nazwa Atrybutu nie może być dłuższa niż 50 znaków i nie może składać się wyłącznie z białych znaków");
            }

            Id = id;
            Name = name;
        }
    }
}
