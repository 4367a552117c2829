using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Comet.Common.Utilities.FileSystemMonitor.Configuration
{
    /// <summary>Processes section of the file system monitor configuration</summary>
    [Serializable]
    [GeneratedCode("xsd", "4.7.3081.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.autodesk.com/dls/pdm/CometConfig/2014-03-28")]
    public class FileSystemMonitorConfigProcesses
    {
        // ReSharper disable once InconsistentNaming
        /// <summary>The global</summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
        private FileSystemMonitorConfigProcessesGlobal globalField;

        // ReSharper disable once InconsistentNaming
        /// <summary>The include only</summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
        private FileSystemMonitorConfigProcessesIncludeOnly includeOnlyField;

        // ReSharper disable once InconsistentNaming
        /// <summary>The default override</summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
        private FileSystemMonitorConfigProcessesDefaultOverride defaultOverrideField;

        // ReSharper disable once InconsistentNaming
        /// <summary>The exclude</summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
        private FileSystemMonitorConfigProcessesExclude excludeField;

        /// <summary>Gets or sets the global.</summary>
        public FileSystemMonitorConfigProcessesGlobal Global
        {
            get
            {
                return globalField;
            }
            set
            {
                globalField = value;
            }
        }

        /// <summary>Gets or sets the include only.</summary>
        public FileSystemMonitorConfigProcessesIncludeOnly IncludeOnly
        {
            get
            {
                return includeOnlyField;
            }
            set
            {
                includeOnlyField = value;
            }
        }

        /// <summary>Gets or sets the default override.</summary>
        public FileSystemMonitorConfigProcessesDefaultOverride DefaultOverride
        {
            get
            {
                return defaultOverrideField;
            }
            set
            {
                defaultOverrideField = value;
            }
        }

        /// <summary>Gets or sets the exclude.</summary>
        public FileSystemMonitorConfigProcessesExclude Exclude
        {
            get
            {
                return excludeField;
            }
            set
            {
                excludeField = value;
            }
        }
    }
}
