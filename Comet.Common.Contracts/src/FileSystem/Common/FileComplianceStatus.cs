namespace Comet.Common.Contracts.FileSystem.Common
{
    /// <summary>
    /// This enum needs to be kept in sync with the one from
    /// comet-vertex-api-contracts/Vertex.Api.Contracts/NamingStandardComplianceStatus.cs
    /// </summary>
    public enum FileComplianceStatus
    {
        Unknown,
        None,
        Conforming,
        NonConforming,
    }
}
