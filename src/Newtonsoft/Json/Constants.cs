/*
 * Declares serializer option enums and an interface that reports line and position information.
 */
namespace Newtonsoft.Json
{
    using System;

    /// <summary>
    /// IgnoreAndPopulate is Ignore | Populate (1 | 2 = 3), so each bit can be tested on its own.
    /// </summary>
    [Flags]
    public enum DefaultValueHandling
    {
        Include = 0,
        Ignore = 1,
        Populate = 2,
        IgnoreAndPopulate = 3,
    }

    public enum ConstructorHandling
    {
        Default,
        AllowNonPublicDefaultConstructor,
    }

    public enum Formatting
    {
        None,
        Indented,
    }

    public interface IJsonLineInfo
    {
        int LineNumber { get; }

        int LinePosition { get; }

        /// <summary>
        /// Check this before relying on LineNumber and LinePosition.
        /// </summary>
        bool HasLineInfo();
    }

    public enum MemberSerialization
    {
        OptOut,
        OptIn,
    }

    public enum MissingMemberHandling
    {
        Ignore,
        Error,
    }

    public enum NullValueHandling
    {
        Include,
        Ignore,
    }

    public enum ObjectCreationHandling
    {
        Auto,
        Reuse,
        Replace,
    }

    /// <summary>
    /// All is Objects | Arrays (1 | 2 = 3).
    /// </summary>
    [Flags]
    public enum PreserveReferencesHandling
    {
        None = 0,
        Objects = 1,
        Arrays = 2,
        All = 3,
    }
}
