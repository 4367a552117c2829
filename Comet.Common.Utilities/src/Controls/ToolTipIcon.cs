/*
 * Icon choices for a tooltip; None is the default value 0.
 */
namespace Comet.Common.Utilities.Controls;

public enum ToolTipIcon { None, Info, Warning, Error }
