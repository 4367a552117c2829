using System;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace Autodesk.Common.Windows.Imaging
{
    internal enum SysImageListSize
    {
        /// <summary>
        /// Values are passed through as image list size indexes, so they must keep these numbers
        /// rather than run in sequence; 3 is deliberately skipped.
        /// </summary>
        largeIcons = 0,
        smallIcons = 1,
        extraLargeIcons = 2,
        jumbo = 4
    }
    // Flags used with the IImageList::Draw method.
    [Flags()]
    internal enum ImageListDrawStateConstants : int
    {
        ILS_NORMAL = (0x00000000),
        ILS_GLOW = (0x00000001),  // The color for the Glow effect is passed to the IImageList:Draw method in the crEffect member of ImageLIstDrawParams.
        ILS_SHADOW = (0x00000002),  // The color for the Shadow effect is passed to the IImageList::Draw method in the crEffect member of IMAGELISTDRAWPARAMS.
        ILS_SATURATE = (0x00000004),  // The icon is to be drawn with a saturation effect. It is similar to the glow and shadow effects.
        ILS_ALPHA = (0x00000008)  // Blends the image's

    }

    /// <summary>
    /// These values combine as bit flags, so ShellIconStateLinkOverlay | ShellIconStateSelected
    /// gives 0x18000.
    /// </summary>
    [Flags]
    internal enum ShellIconStateConstants
    {
        ShellIconStateNormal = 0x0,
        ShellIconStateLinkOverlay = 0x8000,
        ShellIconStateSelected = 0x10000,
        ShellIconStateOpen = 0x2,
        ShellIconAddOverlays = 0x20,

    }
}
