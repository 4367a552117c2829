namespace Comet.Common.Utilities.Analytics;

using System.Diagnostics;

/// <summary>
/// Interface holding an <see cref="ActivityContext"/>.
/// </summary>
/// <remarks>
/// <para>
/// Intent of this type is to provide loose coupling between a caller stack and
/// lower level messaging code (marshalling, etc.).
/// </para>
/// <para>
/// That is, we cannot expect the caller to pass an [nullable] Activity inside
/// a remotable interface, but we can provide those activity details in a type
/// derived from an interface that the message layer can recognize.
/// </para>
/// </remarks>
public interface IActivityContextCarrier
{
    /// <summary>
    /// Gets the root <see cref="ActivityContext"/> associated with an
    /// overarching (higher level) activity stack.
    /// </summary>
    /// <remarks>
    /// Getters should never null-check or validate configured or set values.
    /// </remarks>
    ActivityContext? RootActivityContext { get; }

    /// <summary>
    /// Sets the root <see cref="ActivityContext"/> associated with an
    /// overarching (higher level) activity stack.
    /// </summary>
    /// <param name="context">The root context.</param>
    void SetRootActivityContext(ActivityContext? context);
}
