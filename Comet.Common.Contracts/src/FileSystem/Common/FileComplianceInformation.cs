/*
 * Holds a file's compliance status and round-trips it through Newtonsoft.Json as an object with a
 * single ComplianceStatus property. The class-level converter attribute sends both reading and
 * writing through the custom converter, so deserialization is handled by ReadJson rather than the
 * constructor marked JsonConstructor. Each static factory returns a new instance per call, one for
 * each of the four statuses.
 */
using JetBrains.Annotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Comet.Common.Contracts.FileSystem.Common
{
    [JsonConverter(typeof(FileComplianceInformationConverter))]
    public sealed class FileComplianceInformation : IFileComplianceInformation, IItemAttribute
    {
        [JsonConstructor]
        public FileComplianceInformation(
            FileComplianceStatus fileComplianceStatus)
        {
            ComplianceStatus = fileComplianceStatus;
        }

        public FileComplianceStatus ComplianceStatus { get; }

        public static IFileComplianceInformation ConformingCompliance()
        {
            return new FileComplianceInformation(FileComplianceStatus.Conforming);
        }

        public static IFileComplianceInformation NonConformingCompliance()
        {
            return new FileComplianceInformation(FileComplianceStatus.NonConforming);
        }

        public static IFileComplianceInformation UnknownCompliance()
        {
            return new FileComplianceInformation(FileComplianceStatus.Unknown);
        }

        public static IFileComplianceInformation NoCompliance()
        {
            return new FileComplianceInformation(FileComplianceStatus.None);
        }
    }

    /// <summary>
    /// Both methods use the same property name, taken with nameof, so renaming the property also
    /// changes the JSON key on both read and write.
    /// </summary>
    public class FileComplianceInformationConverter : JsonConverter<FileComplianceInformation>
    {
        public override FileComplianceInformation ReadJson(
            JsonReader reader,
            Type objectType,
            FileComplianceInformation existingValue,
            bool hasExistingValue,
            JsonSerializer serializer)
        {
            // JObject.Load consumes the whole object at the reader's position, which leaves the
            // reader after its closing brace; a token that is not an object makes it throw.
            var jObject = JObject.Load(reader);

            // A missing property yields null here, and that case, like a JSON null, maps to
            // Unknown rather than throwing.
            JToken? status = jObject[nameof(FileComplianceInformation.ComplianceStatus)];

            return status == null || status.Type == JTokenType.Null
                ? new(FileComplianceStatus.Unknown)
                : new(status.ToObject<FileComplianceStatus>());
        }

        public override void WriteJson(
            JsonWriter writer,
            FileComplianceInformation? value,
            JsonSerializer serializer)
        {
            writer.WriteStartObject();
            writer.WritePropertyName(nameof(FileComplianceInformation.ComplianceStatus));
            // A null instance is written as an object with status Unknown instead of a JSON null,
            // and ReadJson reads that back as Unknown.
            writer.WriteValue(value?.ComplianceStatus ?? FileComplianceStatus.Unknown);
            writer.WriteEndObject();
        }
    }
}
