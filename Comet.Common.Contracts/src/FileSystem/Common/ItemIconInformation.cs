/*
 * Carries an optional icon path for an item; null means no icon path was supplied.
 */
using Autodesk.Common.IO;
using JetBrains.Annotations;

namespace Comet.Common.Contracts.FileSystem.Common
{
    public sealed class ItemIconInformation : IItemIconInformation, IItemAttribute
    {
        public ItemIconInformation(FilePath? iconPath)
        {
            IconPath = iconPath;
        }

        public FilePath? IconPath { get; }
    }
}
