/*
 * Describes a connected drive: its display name and user, the properties it offers and which of
 * them show in tooltips and the details panel, its settings, visibility, workspace folder and root
 * id.
 */
using Autodesk.Common.IO;
using System.Collections;
using System.Collections.Generic;
using Comet.Common.Contracts.Currency;

namespace Comet.Common.Contracts.Interfaces
{
    public interface IDrive
    {
        string DisplayName { get; }
        /// URL
        string UserId { get; }

        IEnumerable<IPropertyDefinition> AvailableProperties { get; }

        /// <summary>
        /// Unlike the other property members, which hold full definitions, this holds string ids of
        /// the properties that are active by default.
        /// </summary>
        IEnumerable<string> DefaultActivePropertyIds { get; }

        IEnumerable<IPropertyDefinition> TooltipProperties { get; }

        IEnumerable<IPropertyDefinition> DetailsPanelProperties { get; }

        IDictionary<string, string> Settings { get; }

        bool Hidden { get; }

        FolderPath WorkspaceLocation { get; }

        string RootId { get; }
    }
}
