using System;
using System.Net;

namespace Comet.Common.Utilities.Parsers
{
    public static class OssObjectParser
    {
        /// <summary>
        /// Accepts only a urn-scheme URI whose path splits into exactly two segments. For example,
        /// for urn:x:y:b/k, the first segment "x:y:b/" splits on ':' and '/' into x, y, b and an
        /// empty string. The first two must equal the expected namespace and type. The URL-decoded
        /// third part becomes the bucket, and the decoded second segment becomes the key.
        /// </summary>
        public static OssObjectComponents Parse(Uri ossUri)
        {
            Autodesk.Extensions.Check.IsNotNull(ossUri, nameof(ossUri));
            if (!ossUri.Scheme.Equals("urn"))
            {
                throw new FormatException($"Invalid OSS URI scheme '{ossUri.Scheme}'; expected 'urn'.");
            }
            if(ossUri.Segments.Length != 2)
            {
                throw new FormatException($"Invalid OSS URI segment count {ossUri.Segments.Length}; expected 2.");
            }
            var components = ossUri.Segments[0].Split(':', '/');
            if(!components[0].Equals("adsk.objects"))
            {
                throw new FormatException($"Invalid OSS URN namespace '{components[0]}'; expected 'adsk.objects'.");
            }
            if(!components[1].Equals("os.object"))
            {
                throw new FormatException($"Invalid OSS URN type '{components[1]}'; expected 'os.object'.");
            }
            return new OssObjectComponents(bucket: WebUtility.UrlDecode(components[2]), key: WebUtility.UrlDecode(ossUri.Segments[1]));
        }
    }
}
