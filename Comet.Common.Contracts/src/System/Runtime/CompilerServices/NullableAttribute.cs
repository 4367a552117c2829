#if !NET8_0_OR_GREATER
#nullable enable
#pragma warning disable

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Indicates that the compiler could not attribute a nullability difference to a specific part of a type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Delegate | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Struct, AllowMultiple = false, Inherited = false)]
    internal sealed partial class NullableContextAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NullableContextAttribute"/>  class.
        /// </summary>
        /// <param name="e">A flag value.</param>
        public NullableContextAttribute(byte e) { Flag = e; }
    }

    /// <summary>
    /// Indicates the presence of nullable information in types other than those for which nullable annotations or 
    /// attributes are authored explicitly in source.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Event | AttributeTargets.Field | AttributeTargets.GenericParameter
        | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.ReturnValue, AllowMultiple = false, Inherited = false)]
    internal sealed partial class NullableAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NullableAttribute"/> class.
        /// </summary>
        /// <param name="e">A flag value.</param>
        public NullableAttribute(byte e) { NullableFlags = new byte[] { e }; }

        /// <summary>
        /// Initializes a new instance of the <see cref="NullableAttribute"/> class.
        /// </summary>
        /// <param name="e">A flag value.</param>
        public NullableAttribute(byte[] e) { NullableFlags = e; }
    }

    [AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    internal sealed partial class RefSafetyRulesAttribute : Attribute
    {
        public RefSafetyRulesAttribute(int e)
            => Version = e;
    }
}

namespace Microsoft.CodeAnalysis
{
    internal sealed class EmbeddedAttribute : Attribute
    {
    }
}

#pragma warning restore
#endif
