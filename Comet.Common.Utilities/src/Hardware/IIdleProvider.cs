/*
 * Reports an idle flag and the current idle duration as a TimeSpan.
 */
namespace Comet.Common.Utilities.Hardware;

using System;

public interface IIdleProvider
{
    bool IsIdle();

    TimeSpan GetIdleTime();
}
