/*
 * Reads a JSON field as T[] whether the service sends an array or a single object.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace GALBEVIA.Integrations.BaseLinker
{
    public class ObjectToArrayConverter<T> : CustomCreationConverter<T[]>
    {
        public override T[] Create(Type objectType)
        {           
            return new T[0];
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.StartArray)
            {
                return serializer.Deserialize(reader,objectType);
            }
            // A lone object becomes a one-element array, e.g. {"id":1} gives [ {id:1} ].
            return new T[] { serializer.Deserialize<T>(reader) };
        }
    }
}
