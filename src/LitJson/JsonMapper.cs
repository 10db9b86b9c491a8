/*
 * Declares reflection member metadata, reader-state conditions and converter delegate types for
 * mapping between JSON and objects.
 */
namespace LitJson
{
    using System;
    using System.Reflection;

    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        public bool IsField;
        public Type Type;
    }

    internal enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }

    internal delegate void ExporterFunc(object obj, JsonWriter writer);
    /// <summary>
    /// Typed form of the exporter; the internal untyped form takes object instead.
    /// </summary>
    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);
    internal delegate object ImporterFunc(object input);
    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);
    public delegate IJsonWrapper WrapperFactory();
}
