/*
 * Json.NET converter between DateTime and whole seconds since the UTC Unix epoch held in _epoch.
 * Reading returns the matching local time, and a null token stays null.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace GALBEVIA.Integrations.BaseLinker.Common.NewtonsSoftHack
{
    public class UnixDateTimeConverter : DateTimeConverterBase
    {
        #region Private Members

        private static readonly DateTime _epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        #endregion

        #region Overridden Methods

        /// <summary>Override</summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Converts to UTC before subtracting the epoch, so local times serialize to the same
            // instant, written as whole seconds.
            writer.WriteValue((long)(((DateTime)value).ToUniversalTime() - _epoch).TotalSeconds);
        }

        /// <summary>Override</summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.Value == null)
            {
                return null;
            }

            var date = _epoch;

            // The cast needs a boxed Int64, which is how Json.NET reads JSON integers. A float or
            // string token throws InvalidCastException.
            date = date.AddSeconds((long)reader.Value);

            // The text round trip uses the current culture and gives an Unspecified kind, which
            // ToLocalTime treats as UTC. A value of 3600 becomes one hour past the epoch in local
            // time.
            date = DateTime.Parse(date.ToString());
            return date.ToLocalTime();
        }
        #endregion
    }
}
