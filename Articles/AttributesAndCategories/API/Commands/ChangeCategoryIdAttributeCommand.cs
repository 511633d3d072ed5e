/*
 * Carries an attribute id and the category id it is to be moved to; the constructor throws for
 * either id at or below zero and checks the attribute id first.
 */
using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Command;
using System;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Commands
{
    public sealed class ChangeCategoryIdAttributeCommand : ICommand
    {
        public int Id { get; }
        public int CategoryId { get; }

        public ChangeCategoryIdAttributeCommand(int id, int categoryId)
        {
            if(id <= 0)
            {
                throw new ArgumentOutOfRangeException("Nie prawidłowy Id Atrybutu");
            }

            if(categoryId <= 0)
            {
                throw new ArgumentOutOfRangeException("Nie prawidłowy Id Kategorii");
            }

            Id = id;
            CategoryId = categoryId;
        }
    }
}
