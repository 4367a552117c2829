using System.IO;
using System.Text;
using System.Xml.Schema;
using System.Xml.Serialization;
using Comet.Common.Utilities.Cryptography;
using Comet.Common.Utilities.IO;
using Comet.Common.Utilities.Logging;
using Comet.Common.Utilities.Resource;

namespace Comet.Common.Utilities.FileSystemMonitor.Configuration
{
    /// <summary>
    /// Validates the integrity and correct deserialization of the FileSystemMonitorConfig xml, specifically <see cref="FileSystemMonitorConfig"/>.
    /// </summary>
    public class FileSystemMonitorConfigValidator : IFileContentValidator
    {
        private readonly CometXmlDigitalSignatureVerifier signatureVerifier;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public FileSystemMonitorConfigValidator()
        {
            signatureVerifier = new CometXmlDigitalSignatureVerifier(Resources.CDXPublicKey);
        }

        /// <summary>
        /// Checks the digital signature and verifies whether the xml can be correctly deserialized to <see cref="FileSystemMonitorConfig"/>.
        /// </summary>
        /// <param name="fileContent">The xml content to validate.</param>
        public bool IsValidFileContent(string fileContent)
        {
            // The signature is checked first so an unsigned or altered file is rejected before any
            // attempt to deserialize it.
            if (signatureVerifier.IsValidFileContent(fileContent))
            {
                try
                {
                    var xmlSerializer = new XmlSerializer(typeof(FileSystemMonitorConfig));
                    // Deserializing is the test itself; the result is discarded, and any exception
                    // it raises means the content is not a readable config.
                    var _ = (FileSystemMonitorConfig)xmlSerializer.Deserialize(new MemoryStream(Encoding.UTF8.GetBytes(fileContent)));
                    return true;
                }
                catch
                {
                    // Every failure is reported as false rather than thrown, so callers only ever
                    // see a yes or no.
                    return false;
                }
            }
            return false;
        }
    }
}
