namespace GALBEVIA.Articles.AttributesAndCategories.API.Interface.Command
{
    /// <summary>
    /// Marks a command that a command handler takes.
    /// </summary>
    public interface ICommand
    {
    }

    /// <summary>
    /// Marks a command whose handler returns a result of type TResult.
    /// </summary>
    public interface ICommand<TResult> : ICommand
    {
    }
}
