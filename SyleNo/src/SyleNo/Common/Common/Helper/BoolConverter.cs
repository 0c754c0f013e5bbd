/*
 * Newtonsoft converter that writes bool and bool? as 1 or 0 and reads integers back as booleans.
 */
using System;
using Newtonsoft.Json;

namespace SyleNo.Common.Common.Helper
{
    /// <summary>
    /// bool与0/1之间的Json转换
    /// </summary>
    public class BoolConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(bool) || objectType == typeof(bool?);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            switch (reader.TokenType)
            {
                case JsonToken.Null:
                case JsonToken.Undefined:
                    // A missing value becomes false for bool but null for bool?.
                    return objectType == typeof(bool) ? (object)false : null;
                case JsonToken.Integer:
                    // Any nonzero integer reads as true, so 2 or -1 give true and 0 gives false.
                    return System.Convert.ToDouble(reader.Value) != 0;
                default:
                    throw new JsonSerializationException($"无法将{reader.TokenType}转换为bool");
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
            }
            else
            {
                // Null is written as JSON null; otherwise true is written as 1 and false as 0.
                writer.WriteValue((bool)value ? 1 : 0);
            }
        }
    }
}
