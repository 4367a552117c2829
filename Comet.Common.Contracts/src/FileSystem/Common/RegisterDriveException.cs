/*
 * Base for drive registration failures that keeps the drive's folder path along with the message
 * and cause; the constructor rejects a null path. The sealed subclass for a failed unregister only
 * passes its arguments through to the base.
 */
using System;
using Autodesk.Common.IO;
using Autodesk.Extensions;
using JetBrains.Annotations;

namespace Comet.Common.Contracts.FileSystem.Common
{
    public abstract class RegisterDriveException : Exception
    {
        protected RegisterDriveException(
            string message,
            Exception inner,
            FolderPath drivePath)
            : base(message, inner)
        {
            Check.IsNotNull(drivePath, nameof(drivePath));

            DrivePath = drivePath;
        }

        public FolderPath DrivePath { get; }
    }

    public sealed class UnableToUnregisterDriveException : RegisterDriveException
    {
        public UnableToUnregisterDriveException(
            string message,
            Exception inner,
            FolderPath drivePath)
            : base(message, inner, drivePath)
        {
        }
    }
}
