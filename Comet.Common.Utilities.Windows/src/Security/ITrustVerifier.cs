/*
 * Declares a check of a named file's embedded signature, returning true or false.
 */
namespace Comet.Common.Utilities.Security
{
    public interface ITrustVerifier
    {
        bool VerifyEmbeddedSignature(string fileName);
    }
}
