/*
 * Checks four library behaviors in isolation: a wildcard directory listing limited to the top
 * level, a call batcher answering a single caller, an HTTP exception surviving binary
 * serialization, and the change notifications raised when a range is added. Each test builds its
 * own objects and shares no state with the others.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Comet.Common.Utilities;
using Comet.Common.Utilities.Collections;
using Comet.Common.Utilities.Exceptions;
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
            // The nested alpine also matches al*, so it shows that TopDirectoryOnly keeps the
            // search to root's own children; beta shows that the pattern filters.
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
                // Runs in finally so the temporary tree is removed even when the assertion fails.
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void ALoneCallerGetsItsResultAfterTheBatchWindow()
        {
            var batcher = new CallBatcher<int, int>(arguments => arguments.Select(a => a * 2), 300);

            // A single call with 3 must come back as 6 from the doubling function.
            Assert.Equal(6, batcher.Call(3, 200));
        }

        [Fact]
        public void AnHttpExceptionKeepsItsErrorTypeThroughSerialization()
        {
            var exception = new ExpectedHttpException(new HttpRequestInfo("GET", "service", null), HttpResponseInfo.FromRequestError("7"), null, "message");
            var formatter = new BinaryFormatter();
            using var stream = new MemoryStream();

            formatter.Serialize(stream, exception);
            // Rewound so Deserialize reads from the start of what Serialize wrote.
            stream.Position = 0;

            Assert.Equal(HttpErrorType.RequestError, ((ExpectedHttpException)formatter.Deserialize(stream)).HttpErrorType);
        }

        [Fact]
        public void AddingARangeRaisesCountAndIndexerChanges()
        {
            var collection = new ExtendedObservableCollection<int>();
            var changed = new List<string>();
            ((INotifyPropertyChanged)collection).PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            collection.AddRange(new[] { 1, 2 });

            // Exactly one Count and one Item[] notification, in that order, for the whole two-item
            // range.
            Assert.Equal(new[] { "Count", "Item[]" }, changed);
        }
    }
}
