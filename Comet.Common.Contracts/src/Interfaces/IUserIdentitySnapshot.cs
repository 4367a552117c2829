namespace Comet.Common.Contracts.Interfaces;

/// <summary>
/// Read-only snapshot of the last logged-on user identity.
/// </summary>
public interface IUserIdentitySnapshot
{
    /// <summary>
    /// The last known user UUID, or null/empty sentinel if no session is established.
    /// </summary>
    string? LastKnownUserId { get; }
}
