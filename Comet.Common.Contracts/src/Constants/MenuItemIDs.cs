/*
 * Holds string identifiers for menu items, each value spelled the same as its constant name, so
 * entries can be keyed and compared as plain strings.
 */
namespace Comet.Common.Contracts.Constants
{
    public static class MenuItemIDs
    {
        public const string ProcessViewable = "ProcessViewable";
        public const string ViewOnline = "ViewOnline";
        public const string Troubleshoot = "Troubleshoot";
        public const string Lock = "Lock";
        public const string Unlock = "Unlock";
        public const string NamingValidator = "NamingValidator";
        public const string Separator = "Separator";
        public const string UploadReferences = "UploadReferences";
        /// <summary>
        /// A separate value from UploadReferences, so the drop variant stays its own key.
        /// </summary>
        public const string UploadReferencesForDrop = "UploadReferencesForDrop";
        public const string CopyWebLink = "CopyWebLink";
        public const string DataPanel = "DataPanel";
    }
}
