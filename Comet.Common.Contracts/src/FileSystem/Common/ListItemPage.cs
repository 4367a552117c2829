/*
 * One page of list items plus a total count across results. The two are stored as given with no
 * check between them.
 */
using JetBrains.Annotations;
using System.Collections.Generic;

namespace Comet.Common.Contracts.FileSystem.Common
{
    public sealed class ListItemPage
    {
        public IReadOnlyList<ListItem> Results { get; }

        public int TotalResults { get; }

        public ListItemPage(
            IReadOnlyList<ListItem> results,
            int totalResults)
        {
            Results = results;
            TotalResults = totalResults;
        }
    }
}
