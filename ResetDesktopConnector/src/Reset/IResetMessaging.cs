/*
 * Reports reset progress for each step, including the items removed, and turns an exception into
 * message text.
 */
using System;
using System.Collections.Generic;

namespace ResetDesktopConnector.Reset
{
    internal interface IResetMessaging
    {
        void ResetStepStarted(ResetStep currentStep);

        void ResetStepCompleted(IEnumerable<string> removedItems, ResetStep currentStep);

        string GetResetExceptionMessage(Exception ex);
    }
}
