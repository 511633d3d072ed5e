/*
 * Carries the id of a category to delete, rejecting zero and negative ids in the constructor
 * before the value is stored.
 */
using System;
using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Command;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Commands
{
    public sealed class DeleteCategoryCommand : ICommand
    {
        public int Id { get; }

        public DeleteCategoryCommand(int id)
        {
            if(id <= 0)
            {
                throw new ArgumentOutOfRangeException("Nie prawidłowy Id Kategorii");
            }

            Id = id;
        }
    }
}
