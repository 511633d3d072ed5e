using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;

namespace GALBEVIA.Integrations.BaseLinker
{
    /// <summary>
    /// Reads a JSON object into a dictionary keyed by the object's property names. An array can
    /// also appear in that place, and it is handled separately below.
    /// </summary>
    public class ArrayToDictionaryConverter<T> : CustomCreationConverter<Dictionary<string, T>>
    {
        public override Dictionary<string, T> Create(Type objectType)
        {           
            return new Dictionary<string, T>();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // An array (the service's empty map "[]") is skipped whole and gives an empty
            // dictionary. Any other token goes to the base dictionary reader.
            if (reader.TokenType == JsonToken.StartArray)
            {
                reader.Skip();

                return Create(objectType);              
              
            }
            
            return base.ReadJson(reader, objectType, existingValue, serializer);
        }
    }
}
