using System;
using System.IO;
using Comet.Common.Utilities;
using Xunit;

namespace ResetDesktopConnector.Tests
{
    /// <summary>
    /// The libraries' own rules that no step of the reset reaches: each case fails when its rule
    /// breaks.
    /// </summary>
    public class LibraryTests
    {
        [Fact]
        public void DirectoriesAreListedByTheGivenPatternAndDepth()
        {
            var root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "alpha", "alpine"));
            Directory.CreateDirectory(Path.Combine(root, "beta"));
            try
            {
                var found = new FileSystem().GetDirectories(root, "al*", SearchOption.TopDirectoryOnly);

                Assert.Equal(new[] { Path.Combine(root, "alpha") }, found);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
