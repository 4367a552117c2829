namespace Comet.Common.Contracts.Interfaces;

/// <summary>
/// Represents an icon.
/// </summary>
public interface IIcon
{
    /// <summary>
    /// Primary Icon content. This will either be an icon pulled out of an icon file, or the file referenced in <see cref="File"/>
    /// </summary>
    byte[] Content { get; }

    /// <summary>
    /// Information about the file that was referenced to generate this icon. This will always be the
    /// icon file, not the generate PNG. If the icon is a PNG, this will be null.
    /// </summary>
    IIconFile File { get; }
}
