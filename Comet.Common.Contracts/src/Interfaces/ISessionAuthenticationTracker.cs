namespace Comet.Common.Contracts.Interfaces;

/// <summary>
/// Tracks whether the client process has observed an authenticated API user during its lifetime.
/// Used to distinguish transient staging/connectivity faults from genuine authentication failures.
/// </summary>
public interface ISessionAuthenticationTracker
{
    /// <summary>
    /// Stays false until MarkAuthenticationObserved is first called in this process.
    /// </summary>
    bool HasObservedAuthenticatedUserInThisSession { get; }

    /// <summary>
    /// Call once an authenticated user is seen; the interface offers no reset.
    /// </summary>
    void MarkAuthenticationObserved();
}
