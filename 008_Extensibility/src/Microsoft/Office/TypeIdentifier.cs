// The interop types here are declared for PowerPoint's add-in alone, but hosts other than PowerPoint (the
// stand-in in stubs/powerpoint, the tests) implement them, and the compiler hides types marked with the
// interop TypeIdentifierAttribute in a referenced assembly. In these namespaces [TypeIdentifier] is this
// plain marker instead.
using System;

namespace Microsoft.Office.Core
{
    [AttributeUsage(AttributeTargets.All)]
    internal sealed class TypeIdentifierAttribute : Attribute
    {
        public TypeIdentifierAttribute() { }
        public TypeIdentifierAttribute(string scope, string identifier) { }
    }
}

namespace Microsoft.Office.Interop.PowerPoint
{
    [AttributeUsage(AttributeTargets.All)]
    internal sealed class TypeIdentifierAttribute : Attribute
    {
        public TypeIdentifierAttribute() { }
        public TypeIdentifierAttribute(string scope, string identifier) { }
    }
}

namespace Extensibility
{
    [AttributeUsage(AttributeTargets.All)]
    internal sealed class TypeIdentifierAttribute : Attribute
    {
        public TypeIdentifierAttribute() { }
        public TypeIdentifierAttribute(string scope, string identifier) { }
    }
}
