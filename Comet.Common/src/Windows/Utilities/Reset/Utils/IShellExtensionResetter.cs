/*
 * Shell extension reset contract that raises events while it examines and deletes registry keys.
 */
using Comet.Common.Utilities.Reset.Utils;
using System;

namespace Comet.Common.Windows.Utilities.Reset.Utils
{
    public interface IShellExtensionResetter
    {
        event Action<String> DeletingRegistryKey;

        event Action<String, Int32> ExaminingRegistryKeys;

        ShellExtensionResetterResult ResetCurrentUser();
    }
}
