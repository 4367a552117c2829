/*
 * Lists single sign-on environments; Production comes first and is the default.
 */
namespace Comet.Common.Contracts.Currency
{
    public enum SingleSignOnEnvironment
    {
        Production,
        Staging,
        Development
    }
}
