using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using Autodesk.Common.IO;

namespace Comet.Common.Utilities.General
{
    /// <summary>Provides methods for interacting with an inventor project file (.ipj).</summary>
    public static class InventorProjectFile
    {
        /// <summary>Gets or creates a project file that is based on a certain workspace entry. Done by writing into a project file.</summary>
        /// <param name="doesItemExist">The method that can determine if an item exists</param>
        /// <param name="projectFileFolderName">The name of the project file folder</param>
        /// <param name="hubWorkspaceRoot">The root folder of the hub workspace, same as we write into workgroup paths</param>
        /// <param name="hubName">The name of the hub, from the model state hub entity relating to the assembly/file versions being worked with</param>
        /// <returns>A path to an existing project file</returns>
        [SuppressMessage("MicrosoftCodeQualityAnalyzers", "CA1062:Validate arguments of public methods",
            Justification = "NULL checks are done downstream")]
        public static FilePath GetOrCreateHubOrganizedInventorProjectFile(Func<FileRelativePath, bool> doesItemExist,
            string projectFileFolderName, string hubWorkspaceRoot, string hubName)
        {
            // The project file name is the hub name.
            var projectFileName = GetProjectFileName(hubName, false);

            return GetOrCreateInventorProjectFile(doesItemExist, projectFileFolderName, hubWorkspaceRoot, projectFileName);
        }

        /// <summary>Gets the or create inventor project file.</summary>
        /// <param name="doesItemExist">The method that can determine if an item exists.</param>
        /// <param name="projectFileFolderName">Name of the project file folder.</param>
        /// <param name="workspaceLocation">The workspace location.</param>
        /// <param name="ipjFilenameWithoutExtension">The ipj filename without extension.</param>
        [SuppressMessage("MicrosoftCodeQualityAnalyzers", "CA1062:Validate arguments of public methods",
            Justification = "NULL checks are done downstream")]
        public static FilePath GetOrCreateInventorProjectFile(Func<FileRelativePath, bool> doesItemExist, string projectFileFolderName,
            string workspaceLocation, string ipjFilenameWithoutExtension)
        {
            // The file lives under Documents\Inventor\<folder name>, and doesItemExist is never
            // consulted.
            var ipjFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), @"Inventor",
                projectFileFolderName);

            var ipjFileName = $"{ipjFilenameWithoutExtension}.ipj";

            var ipjPath = new FilePath(Path.Combine(ipjFolderPath, ipjFileName));

            // An existing file is returned untouched, so template changes never reach files
            // already created.
            if (!File.Exists((string) ipjPath))
            {
                var fileContent = GetProjectFileContent(workspaceLocation);

                // Creates the folder first, since WriteAllText does not create missing
                // directories.
                if (!System.IO.Directory.Exists(ipjFolderPath))
                {
                    System.IO.Directory.CreateDirectory(ipjFolderPath);
                }

                File.WriteAllText((string) ipjPath, fileContent);
            }

            // Returns a fresh FilePath built from the same string.
            return new FilePath((string) ipjPath);
        }

        /// <summary> Get the name for the Project file </summary>
        /// <param name="hubName">The Source Hub name</param>
        /// <param name="includeExtension">Whether to append .ipj extension to returned</param>
        /// <returns>The file name</returns>
        public static string GetProjectFileName(string hubName, bool includeExtension)
        {
            if (includeExtension)
            {
                return $"{hubName}.ipj";
            }

            return hubName;
        }

        /// <summary>Gets the project file content.</summary>
        /// <param name="workspaceLocation">The workspace location.</param>
        /// <returns>The text of the project file</returns>
        private static string GetProjectFileContent(string workspaceLocation)
        {
            // The template is embedded in this assembly; a wrong resource name gives a null stream
            // and the reader constructor throws.
            const string embeddedResourcePath = "Comet.Common.Utilities.Properties.DefaultProjectFileTemplate.xml";

            using var stream = new StreamReader(Assembly.GetExecutingAssembly()
                .GetManifestResourceStream(embeddedResourcePath));

            // Every %WORKSPACE% token is replaced with the workspace text, escaped for XML.
            return stream.ReadToEnd().Replace("%WORKSPACE%", System.Security.SecurityElement.Escape(workspaceLocation));
        }
    }
}
