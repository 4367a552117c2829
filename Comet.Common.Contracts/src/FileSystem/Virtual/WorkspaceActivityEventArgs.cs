/*
 * Event data wrapping one workspace activity hint; the constructor rejects a null hint so handlers
 * can read Hint directly.
 */
using System;
using Autodesk.Extensions;
using JetBrains.Annotations;

namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public class WorkspaceActivityEventArgs : EventArgs
    {
        public IWorkspaceActivityHint Hint { get; }

        public WorkspaceActivityEventArgs([NotNull] IWorkspaceActivityHint hint)
        {
            Check.IsNotNull(hint, nameof(hint));

            Hint = hint;
        }
    }
}
