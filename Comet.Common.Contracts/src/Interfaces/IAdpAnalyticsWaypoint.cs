/*
 * Builds an analytics waypoint. States take string attributes, content and operation facets take
 * object attributes, and the collected properties can be read back for logging.
 */
using System.Collections.Generic;

namespace Comet.Common.Contracts.Interfaces
{
    public interface IAdpAnalyticsWaypoint
    {
       void AddState(string stateName, IEnumerable<KeyValuePair<string, string>> attributes);

       void AddContentFacet(IEnumerable<KeyValuePair<string, object>> attributes);

       void AddOperationFacet(IEnumerable<KeyValuePair<string, object>> attributes);

       IDictionary<string, object> GetPropsForLogging();
    }
}
