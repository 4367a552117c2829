/*
 * Lists the analytics events of a reset run: program start, reset start, success, and failures
 * tagged with the step that failed.
 */
using System;
using ResetDesktopConnector.Reset;

namespace ResetDesktopConnector.Analytics
{
    internal interface IUtilityAnalytics
    {
        void RecordProgramStart();

        void RecordResetSuccess();

        void RecordResetInitialized();

        void RecordResetExpectedFailure(Exception ex, ResetStep errorStep);

        void RecordResetUnexpectedFailure(Exception ex, ResetStep errorStep);
    }
}
