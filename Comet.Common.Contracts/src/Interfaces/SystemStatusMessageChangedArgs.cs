/*
 * Carries a status message together with the drive type it applies to; the constructor checks each
 * for null before storing them.
 */
using Autodesk.Extensions;
using JetBrains.Annotations;

namespace Comet.Common.Contracts.Interfaces
{
    public sealed class SystemStatusMessageChangedArgs : ISystemStatusMessageChangedArgs
    {
        public SystemStatusMessageChangedArgs([NotNull] string driveType, [NotNull] string message)
        {
            Check.IsNotNull(driveType, nameof(driveType));
            Check.IsNotNull(message, nameof(message));

            DriveType = driveType;
            Message = message;
        }

        public string DriveType { get; }

        public string Message { get; }
    }
}
