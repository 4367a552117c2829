using Comet.Common.Contracts.Currency;

namespace Comet.Common.Contracts.Interfaces;

/// <summary>
/// Provides infomation about the product running Comet.
/// </summary>
public interface IHostInformation : IApplicationInfo
{
    /// <summary>
    /// Ring and SingleSignOnEnvironment are added on top of the application details inherited from
    /// IApplicationInfo.
    /// </summary>
    string Ring { get; }

    SingleSignOnEnvironment SingleSignOnEnvironment { get; }
}
