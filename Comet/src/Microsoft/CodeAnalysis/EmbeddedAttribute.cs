/*
 * Internal sealed marker attribute with no members beyond its parameterless constructor.
 */
using System;

namespace Microsoft.CodeAnalysis
{
    sealed internal class EmbeddedAttribute : Attribute
    {
        public EmbeddedAttribute() { }
    }
}
