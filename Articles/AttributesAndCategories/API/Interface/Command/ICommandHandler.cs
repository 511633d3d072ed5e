/*
 * Defines the two shapes of command handler, one returning nothing and one returning a
 * TResultData, both deriving from an empty non-generic interface that gives all of them a common
 * type.
 */
using GALBEVIA.Articles.AttributesAndCategories.API.Interface.Command;

namespace GALBEVIA.Articles.AttributesAndCategories.API.Interface.Command
{
    public interface ICommandHandler<TCommand> : ICommandHandler
        where TCommand : ICommand
    {
        void Handle(TCommand command);
    }

    public interface ICommandHandler<TCommand, TResultData> : ICommandHandler
        where TCommand : ICommand
    {
        TResultData Handle(TCommand command);
    }
    
    /// <summary>
    /// Base of the command handlers.
    /// </summary>
    public interface ICommandHandler
    {
    }
}
