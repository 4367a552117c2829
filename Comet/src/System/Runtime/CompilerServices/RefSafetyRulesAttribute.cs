/*
 * Declares a module-only, single-use attribute that stores one integer version given to its
 * constructor.
 */
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Module, Inherited = false, AllowMultiple = false)]
    sealed internal partial class RefSafetyRulesAttribute : Attribute
    {
        /// <summary>
        /// Readonly, so it keeps the constructor's value.
        /// </summary>
        public readonly int Version;

        public RefSafetyRulesAttribute(int version)
            => this.Version = version;
    }
}
