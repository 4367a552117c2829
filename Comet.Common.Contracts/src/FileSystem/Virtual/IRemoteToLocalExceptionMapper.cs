/*
 * Classifies any exception as a RemoteToLocalExceptionType value.
 */
using System;
using Comet.Common.Contracts.Currency;

namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public interface IRemoteToLocalExceptionMapper
    {
        RemoteToLocalExceptionType MapException(Exception exception);

    }
}
