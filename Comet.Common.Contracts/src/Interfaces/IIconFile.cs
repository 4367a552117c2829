/*
 * An icon's source file, given as its path and an optional index.
 */
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.Interfaces;

public interface IIconFile
{
    int? Index { get; }

    FilePath FullPath { get; }
}
