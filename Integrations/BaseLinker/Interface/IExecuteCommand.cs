/*
 * Contract for sending parameters under a named API method and returning the raw RestSharp
 * response.
 */
using GALBEVIA.Integrations.BaseLinker.Parameters;
using RestSharp;

namespace GALBEVIA.Integrations.BaseLinker.Interface
{
    internal interface IExecuteCommand
    {
        IRestResponse ExecuteRequest(BaseLinkerRequestParams param, string apiMethodName);
    }
}
