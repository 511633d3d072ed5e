/*
 * Request parameters that serialise themselves to JSON and carry a storage id.
 */
namespace GALBEVIA.Integrations.BaseLinker.Interface
{
    interface IBaseRequestParams:IToJson
    {
        string StorageId { get; set; }
    }
}
