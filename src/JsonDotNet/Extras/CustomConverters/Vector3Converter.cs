/*
 * A Json.NET converter that writes UnityEngine.Vector3 values as JSON objects with a leading
 * "Keys" array naming the x, y and z components. It is write-only and leaves reading to default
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
    /// Converts a Vector3 object 
    /// Serializes Vector3 objects to json objects, with a leading "Keys" property listing the component names
    /// </summary>
    public class Vector3Converter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Built with a default serializer of JToken.FromObject's own, not the serializer
            // passed in.
            var token = JToken.FromObject(value);

            // Non-object tokens pass through without a Keys array.
            if (token.Type != JTokenType.Object)
            {
                token.WriteTo(writer);
            }
            else
            {
                var o = (JObject)token;
                // Order follows the object's properties, so {"x":1,"y":2,"z":3} becomes
                // {"Keys":["x","y","z"],"x":1,"y":2,"z":3}; any other property is left out of
                // Keys.
                var keys = o.Properties().Where(p => (p.Name == "x" || p.Name == "y" || p.Name == "z")).Select(p => p.Name).ToList();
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
        /// Because this is false, ReadJson is never called and Vector3 is read by default handling.
        /// </summary>
        public override bool CanRead
        {
            get { return false; }
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Vector3);
        }
    }
}
