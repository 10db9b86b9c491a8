/*
 * A Json.NET converter that writes UnityEngine.Vector2 values as JSON objects with a leading
 * "Keys" array naming the x and y components. It is write-only and leaves reading to default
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
    /// Converts a Vector2 object 
    /// Serializes Vector2 objects to json objects, with a leading "Keys" property listing the component names
    /// </summary>
    public class Vector2Converter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // JToken.FromObject uses a default serializer of its own, not the one passed in.
            var token = JToken.FromObject(value);

            // A value that does not serialize to an object is written through unchanged.
            if (token.Type != JTokenType.Object)
            {
                token.WriteTo(writer);
            }
            else
            {
                var o = (JObject)token;
                // Keeps only x and y, in the order they appear in the object, so {"x":1,"y":2}
                // becomes {"Keys":["x","y"],"x":1,"y":2}.
                var keys = o.Properties().Where(p => (p.Name == "x" || p.Name == "y")).Select(p => p.Name).ToList();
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
        /// Because this is false, Json.NET never calls ReadJson and deserializes Vector2 without
        /// this converter.
        /// </summary>
        public override bool CanRead
        {
            get { return false; }
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Vector2);
        }
    }
}
