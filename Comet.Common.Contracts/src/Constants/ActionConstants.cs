/*
 * Defines shared string constants for the outcome stages of an action: started, success, failure,
 * indeterminate or cancelled.
 */
namespace Comet.Common.Contracts.Constants
{
    public static class ActionConstants
    {
        public const string Started = "Started";
        public const string Failure = "Failure";
        public const string Indeterminate = "Indeterminate";
        public const string Success = "Success";
        public const string Cancelled = "Cancelled";
    }
}
