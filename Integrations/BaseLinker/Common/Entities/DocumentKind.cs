/*
 * Kinds of documents; Unknown is 0, so default(DocumentKind) is Unknown.
 */
namespace GALBEVIA.Integrations.BaseLinker.Common.Entities
{
    public enum DocumentKind
    {
        Unknown = 0,
        Reservation,
        ExternalEdition,
        Receipe,
        Invoice,
    }
}
