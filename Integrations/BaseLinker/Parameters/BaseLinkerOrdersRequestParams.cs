/*
 * Serializes the runtime subclass's properties into the JSON that CommandExecuter sends as the
 * parameters field.
 */
using GALBEVIA.Integrations.BaseLinker.Interface;
using Newtonsoft.Json;

namespace GALBEVIA.Integrations.BaseLinker.Parameters
{
    public abstract class BaseLinkerOrdersRequestParams : IToJson
    {
        public virtual string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }        
    }
}
