/*
 * Wraps a folder's naming standards, which may be null. HasNamingStandard is false for both a null
 * array and an empty one. Empty returns a new instance holding a zero-length array, and Create
 * wraps a single standard built from the given id.
 */
using JetBrains.Annotations;
using System;
using System.Linq;

namespace Comet.Common.Contracts.FileSystem.Common
{
    public class FolderNamingStandard : IFolderNamingStandard, IItemAttribute
    {
        public FolderNamingStandard(NamingStandard[]? namingStandards)
        {
            NamingStandards = namingStandards;
        }

        public NamingStandard[]? NamingStandards { get; }

        public bool HasNamingStandard
        {
            get
            {
                return NamingStandards != null && NamingStandards.Any();
            }
        }

        public static IFolderNamingStandard Empty
        {
            get
            {
                return new FolderNamingStandard(Array.Empty<NamingStandard>());
            }
        }

        public static IFolderNamingStandard Create(string id)
        {
            return new FolderNamingStandard(new[] { new NamingStandard(id) });
        }
    }
}
