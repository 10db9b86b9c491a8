/*
 * A Json.NET converter that writes UnityEngine.Vector4 values as JSON objects with a leading
 * "Keys" array naming the w, x, y and z components. It is write-only and leaves reading to default
 * handling.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace JsonDotNet.Extras.CustomConverters
{
    /// <summary>
    /// Converts a Vector4 object 
    /// Serializes Vector4 objects to json objects, with a leading "Keys" property listing the component names
    /// </summary>
    public class Vector4Converter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // JToken.FromObject serializes with its own default serializer rather than the one
            // passed in.
            var token = JToken.FromObject(value);

            // Tokens that are not objects are written as they are.
            if (token.Type != JTokenType.Object)
            {
                token.WriteTo(writer);
            }
            else
            {
                var o = (JObject)token;
                // The predicate order does not set the output order; Keys follows the object's
                // property order, so an object with x, y, z, w yields ["x","y","z","w"].
                var keys = o.Properties().Where(p => (p.Name == "w" || p.Name == "x" || p.Name == "y" || p.Name == "z")).Select(p => p.Name).ToList();
                o.AddFirst(new JProperty("Keys", new JArray(keys)));
                o.WriteTo(writer);
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
            JsonSerializer serializer)
        {

            throw new NotImplementedException("Unnecessary because CanRead is false. The type will skip the converter.");
        }

        /// <summary>
        /// Because this is false, Json.NET skips ReadJson and reads Vector4 without this converter.
        /// </summary>
        public override bool CanRead
        {
            get { return false; }
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Vector4);
        }
    }
}
