using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Comet.Common.Utilities.FileSystemMonitor.Configuration
{
    /// <summary>This type is used to generate the code that is needed for an XML schema definition file (.xsd file) to support strongly typed access to FileSystemMonitorConfig</summary>
    [Serializable]
    [GeneratedCode("xsd", "4.7.3081.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.autodesk.com/dls/pdm/CometConfig/2014-03-28")]
    [XmlRoot(Namespace = "http://schemas.autodesk.com/dls/pdm/CometConfig/2014-03-28", IsNullable = false)]
    public class FileSystemMonitorConfig
    {
        // ReSharper disable once InconsistentNaming
        /// <summary>The processes.</summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
        private FileSystemMonitorConfigProcesses processesField;

        /// <summary>Gets or sets the processes.</summary>
        public FileSystemMonitorConfigProcesses Processes
        {
            get
            {
                return processesField;
            }
            set
            {
                processesField = value;
            }
        }
    }
}
