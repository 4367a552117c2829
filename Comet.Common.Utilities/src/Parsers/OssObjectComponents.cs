/*
 * Holds the bucket and key taken from an object URN. Both must be non-null.
 */
using System;

namespace Comet.Common.Utilities.Parsers
{
    public sealed class OssObjectComponents
    {
        public OssObjectComponents(string bucket, string key)
        {
            Bucket = bucket ?? throw new ArgumentNullException(nameof(bucket));
            Key = key ?? throw new ArgumentNullException(nameof(key));
        }

        public string Bucket { get; }
        public string Key { get; }
    }
}
