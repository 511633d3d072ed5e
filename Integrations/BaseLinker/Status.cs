/*
 * Fixed status strings that reply Status fields are compared against.
 */
namespace GALBEVIA.Integrations.BaseLinker
{
    public static class Status
    {
        public static string SUCCESS => "SUCCESS";
        public static string ERROR => "ERROR";
    }
}
