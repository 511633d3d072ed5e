/*
 * Carries the id of an attribute to delete; the constructor throws ArgumentOutOfRangeException for
 * ids of zero or below, so 1 is the smallest accepted value.
 */
using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Command;
using System;


namespace GALBEVIA.Articles.AttributesAndCategories.API.Commands
{
    public sealed class DeleteAttributeCommand : ICommand
    {
        public int Id { get; }

        public DeleteAttributeCommand(int id)
        {
            if(id <= 0)
            {
                throw new ArgumentOutOfRangeException("Nie prawidłowy Id Atrybutu");
            }

            Id = id;
        }
    }
}
