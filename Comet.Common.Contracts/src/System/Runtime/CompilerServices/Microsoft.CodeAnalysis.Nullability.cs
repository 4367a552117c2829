/*
 * Declares internal attribute types in system namespaces that C# uses to record nullable
 * annotations and ref safety rules on this assembly's members and module.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using static System.Attribute;

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// AllowMultiple and Inherited are both false: at most one instance per target, and a derived
    /// type does not see its base type's attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Delegate | AttributeTargets.Interface | AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    [ExcludeFromCodeCoverage, DebuggerNonUserCode]
    internal sealed class NullableContextAttribute : Attribute
    {
        /// <summary>
        /// One context-wide flag byte that covers members with no NullableAttribute of their own.
        /// </summary>
        public readonly byte Flag;
        public NullableContextAttribute(byte t) => Flag = t;
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Event | AttributeTargets.Field | AttributeTargets.GenericParameter | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.ReturnValue, AllowMultiple = false, Inherited = false)]
    [ExcludeFromCodeCoverage, DebuggerNonUserCode]
    internal sealed class NullableAttribute : Attribute
    {
        public readonly byte[] NullableFlags;
        /// <summary>
        /// The single-byte constructor wraps the byte in a one-element array, so readers always
        /// find NullableFlags as an array.
        /// </summary>
        public NullableAttribute(byte t) => NullableFlags = new byte[] { t };
        public NullableAttribute(byte[] t) => NullableFlags = t;
    }
}

namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// EmbeddedAttribute marks types as embedded in this assembly and is applied to its own
    /// declaration.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    [Microsoft.CodeAnalysis.Embedded]
    internal sealed class EmbeddedAttribute : System.Attribute
    {}
}

namespace System.Runtime.CompilerServices
{
	/// <summary>
	/// Module-level attribute, at most one per module, holding an int version of the ref safety
	/// rules.
	/// </summary>
	[AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
	[ExcludeFromCodeCoverage, DebuggerNonUserCode]
	internal sealed class RefSafetyRulesAttribute : Attribute
	{
		public readonly int Version;
		public RefSafetyRulesAttribute(int t) => Version = t;
	}
}
