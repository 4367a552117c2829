/*
 * Details of one service API call: service, version, method, duration, calling process and
 * internal source.
 */
namespace Comet.Common.Utilities.Interfaces;

using System;

public interface IAdpApiCallInfo
{
    string ServiceName { get; }

    string ServiceVersionAbbreviation { get; }

    string MethodName { get; }

    TimeSpan Duration { get; }

    int CallingProcessId { get; }

    string InternalSource { get; }
}
