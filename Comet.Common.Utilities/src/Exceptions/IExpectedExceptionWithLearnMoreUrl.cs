/*
 * Expected exception contract that also exposes a learn-more URL string.
 */
namespace Comet.Common.Utilities.Exceptions;

using Comet.Common.Contracts.Interfaces;

public interface IExpectedExceptionWithLearnMoreUrl : IExpectedException
{
    string LearnMoreUrl { get; }
}
