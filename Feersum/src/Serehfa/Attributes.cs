using System;

namespace Serehfa.Attributes
{
    /// <summary>
    /// Names the library a class holds, one part an argument: (feersum core lists).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class LispLibraryAttribute : Attribute
    {
        public LispLibraryAttribute(params string[] name)
        {
            Name = name;
        }

        public string[] Name { get; }
    }

    /// <summary>
    /// Names the value a field exports under.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class LispExportAttribute : Attribute
    {
        public LispExportAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
