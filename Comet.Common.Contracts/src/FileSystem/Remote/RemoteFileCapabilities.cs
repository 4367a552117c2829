/*
 * Bit flags for the operations an item allows; combine them with bitwise OR.
 */
using System;

namespace Comet.Common.Contracts.FileSystem.Remote
{
    [Flags]
    public enum RemoteFileCapabilities
    {
        None = 0,
        CanCreate = 1,
        CanRename = 1 << 1,
        CanMove = 1 << 2,
        CanDelete = 1 << 3,
        /// <summary>
        /// Value 14 (2 | 4 | 8); it leaves out CanCreate.
        /// </summary>
        DefaultForFile = CanRename | CanMove | CanDelete,
        /// <summary>
        /// Value 11 (1 | 2 | 8); it leaves out CanMove.
        /// </summary>
        DefaultForAccDocsFolder = CanCreate | CanRename | CanDelete,
        All = CanCreate | CanRename | CanMove | CanDelete
    }
}
