using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Comet.Common.Utilities.FileSystemMonitor.Configuration
{
    /// <summary>Global process settings of the file system monitor configuration</summary>
    [Serializable]
    [GeneratedCode("xsd", "4.7.3081.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.autodesk.com/dls/pdm/CometConfig/2014-03-28")]
    public class FileSystemMonitorConfigProcessesGlobal
    {
        // ReSharper disable once InconsistentNaming
        /// <summary>The automatic synchronize</summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
        private AutoSyncType autoSyncField;

        // ReSharper disable once InconsistentNaming
        /// <summary>The filters</summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
        private FiltersType filtersField;

        /// <summary>Gets or sets the automatic synchronize.</summary>
        public AutoSyncType AutoSync
        {
            get
            {
                return autoSyncField;
            }
            set
            {
                autoSyncField = value;
            }
        }

        /// <summary>Gets or sets the filters.</summary>
        public FiltersType Filters
        {
            get
            {
                return filtersField;
            }
            set
            {
                filtersField = value;
            }
        }
    }
}
