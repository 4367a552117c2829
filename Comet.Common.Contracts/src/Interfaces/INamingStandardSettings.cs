/*
 * Naming standard settings: an enable flag and a folder batch size.
 */
namespace Comet.Common.Contracts.Interfaces;

public interface INamingStandardSettings
{
    bool IsNamingStandardEnabled { get; }

    int FoldersBatchSize { get; }
}
