/*
 * Sets the system status message for a given drive type.
 */
namespace Comet.Common.Contracts.Interfaces;

public interface ISystemStatusSender
{
    void SetSystemStatusMessage(string driveType, string message);
}
