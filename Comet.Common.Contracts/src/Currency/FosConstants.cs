namespace Comet.Common.Contracts.Currency
{
    /// <summary>
    /// Constants shared with the file-operation plugins.
    /// </summary>
    public static class FosConstants
    {
        /// <summary>
        /// Covers both 32-bit and 64-bit registries; 64-bit path shown.
        /// The path and keys are subject to change in future revisions,
        /// and should be considered internal use.
        /// </summary>
        public const string AcadRegistryPath = @"SOFTWARE\Autodesk\Comet\FOS\Plugins\Libraries\RealDWG";

        /// <summary>
        /// The property keys use dotted names with a product prefix, such as
        /// "AutoCAD.IncludeFontFiles". Both sides must match exactly.
        /// </summary>
        public static class PropertyKeys
        {
            public const string InventorProjectFile = "Inventor.ProjectFile";

            public const string AcadIncludeFontFiles = "AutoCAD.IncludeFontFiles";
            public const string AcadIncludeMaterialTextureFiles = "AutoCAD.IncludeMaterialTextureFiles";
            public const string AcadMachineRegistryProductKey = "AutoCAD.MachineRegistryProductKey";
            public const string AcadFileTypeResult = "AutoCAD.FileType.Result";
            public const string AcadIncludeReferenceMetadata = "AutoCAD.IncludeReferenceMetadata";

            public const string OperationUpdateReferencesRoot = "Operation.UpdateReferencesRoot";
        }
    }
}
