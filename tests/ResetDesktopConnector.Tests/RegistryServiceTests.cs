/*
 * Tests WindowsRegistryService by writing, reading, listing and deleting keys under a fresh key in
 * HKEY_CURRENT_USER, and tests HelpLinks link localization. xUnit makes a new class instance for
 * each test, so every test gets its own root key. Dispose then removes that root's whole tree.
 */
using System;
using Comet.Common.Utils;
using Comet.Common.Utils.Help;
using Microsoft.Win32;
using Xunit;

namespace ResetDesktopConnector.Tests
{
    public class RegistryServiceTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so the key name is unique.
        /// </summary>
        private readonly string _root = @"Software\ResetDesktopConnectorTests\" + Guid.NewGuid().ToString("N");
        private readonly WindowsRegistryService _registry = new WindowsRegistryService();

        /// <summary>
        /// Passing false means no exception if the test never created the root.
        /// </summary>
        public void Dispose() => Registry.CurrentUser.DeleteSubKeyTree(_root, false);

        [Fact]
        public void WritesReadsListsAndDeletesKeysInTheCurrentUserHive()
        {
            _registry.WriteRegistryString(_root + @"\One", "Name", "value");
            _registry.WriteRegistryDWord(_root + @"\Two", "Count", 7);

            Assert.Equal("value", _registry.ReadRegistryString(_root + @"\One", "Name", "default"));
            Assert.Equal(7, _registry.ReadRegistryDWord(Registry.CurrentUser, _root + @"\Two", "Count", 0));
            // Lowercasing makes the check independent of how the returned names are cased.
            Assert.Equal(new[] { "one", "two" }, Array.ConvertAll(_registry.GetRegistrySubKeyNames(_root), n => n.ToLowerInvariant()));

            _registry.DeleteRegistrySubKeyTree(_root, "One");

            Assert.Equal("default", _registry.ReadRegistryString(_root + @"\One", "Name", "default"));
        }

        [Fact]
        public void ReadFallsBackToTheDefaultForAValueOfAnotherType()
        {
            // A string is stored where a DWord is read next, so the read falls back to 3.
            _registry.WriteRegistryString(_root, "Count", "seven");

            Assert.Equal(3, _registry.ReadRegistryDWord(_root, "Count", 3));
        }

        [Fact]
        public void DeletingAMissingSubKeyThrowsUnlessToldNotTo()
        {
            // With false, a missing subkey is ignored; the call below uses the default and throws.
            _registry.DeleteRegistrySubKeyTree(_root, "Missing", false);

            Assert.Throws<ArgumentException>(() => _registry.DeleteRegistrySubKeyTree(_root, "Missing"));
        }

        [Fact]
        public void HelpLinkIsSuffixedWithTheLanguageNameAndAnEmptyLinkIsRejected()
        {
            // The expected "-ENU" suffix holds only when the current language name resolves to
            // ENU.
            Assert.Equal("help/topic-ENU", HelpLinks.GetLocalizedHelpLink("help/topic"));
            Assert.Throws<ArgumentNullException>(() => HelpLinks.GetLocalizedHelpLink(""));
        }
    }
}
