using System.Collections.Generic;

namespace Comet.Common.Contracts.Interfaces
{
    // Note types that implement this interface must be serializable.
    public interface IExecutionContext
    {
        //used for owning the savefiledialog
        nint ParentWindowHandle { get; }

        /// <summary>
        /// Extra instructions as key and value strings.
        /// </summary>
        IEnumerable<KeyValuePair<string, string>> AdditionalInstructions { get; }

        /// <summary>
        /// The command that started this execution.
        /// </summary>
        string CommandId { get; }

        /// <summary>
        /// Ties together the operations of one workflow.
        /// </summary>
        System.Guid WorkflowId { get; }

        IApplicationInfo ExternalApplicationInfo { get; }

      }
}
