/*
 * Turns true into "Tak" and false into "Nie" for Polish text.
 */
namespace GALBEVIA.Integrations.BaseLinker.Common.ExtensionMethods
{
    public static class BoolExtension
    {
        public static string ToPolishString(this bool b)
        {
            return b ? "Tak" : "Nie";
        }
    }
}
