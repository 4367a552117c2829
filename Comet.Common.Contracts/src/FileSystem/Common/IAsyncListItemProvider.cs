using System.Threading;
using System.Threading.Tasks;

namespace Comet.Common.Contracts.FileSystem.Common
{
    /// <summary>
    /// An interface to provide item of list in a lazy manner.
    /// </summary>
    public interface IAsyncListItemProvider
    {
        /// <summary>
        /// The method to get item list. The returned list could have less number of item than limit specified.
        /// </summary>
        /// <param name="query">The query to search by title of item list item. Empty string to return all items.</param>
        /// <param name="offset">The start index of the total ItemList item to return</param>
        /// <param name="limit">The max number of ItemList item to return</param>
        /// <param name="ct">Cancellation token for the operation.</param>
        /// <returns>A list of <c>ListItemPage</c></returns>
        Task<ListItemPage> SearchAsync(string query, int offset, int limit, CancellationToken ct);
    }
}
