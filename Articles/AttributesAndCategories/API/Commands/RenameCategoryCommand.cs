using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Command;
using System;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Commands
{
    /// <summary>
    /// Renames a category, checking the name before the id.
    /// </summary>
    public sealed class RenameCategoryCommand : ICommand
    {
        public int Id { get; }
        public string Name { get; }

        public RenameCategoryCommand(int id, string name)
        {
            // Because the name is checked first, a null name throws this exception even when the
            // id is also invalid.
            if (String.IsNullOrWhiteSpace(name) || name.Length > 50)
            {
                throw new ArgumentOutOfRangeException("Nie można zmienić nazwy kategorii. Nazwa nie może być dłuższa niż 50 znaków i nie może składać się wyłącznie z białych znaków");
            }

            if(id <= 0)
            {
                throw new ArgumentOutOfRangeException("Nie prawidłowy Id Kategorii");
            }
            
            Id = id;
            Name = name;
        }
    }
}
