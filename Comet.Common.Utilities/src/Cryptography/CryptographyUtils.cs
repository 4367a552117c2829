/*
 * Hashes a string for analytics as lowercase hex SHA-256: the key's UTF-8 bytes are hashed, and
 * each of the 32 digest bytes becomes two hex digits, giving 64 characters.
 */
using System.Globalization;
using System.Text;
using Autodesk.Extensions;
using Autodesk.Extensions.Collections;


namespace Comet.Common.Utilities.Cryptography
{
	public static class CryptographyUtils
	{
		// Used to anonymized project and user id.
		public static string InsecureHashStringForAnalytics(string key)
		{
			using (var sha = System.Security.Cryptography.SHA256.Create())
			{
				var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
				var builder = new StringBuilder();
				hash.ForEach(b => builder.Append(b.ToString("x2", CultureInfo.InvariantCulture)));
				return builder.ToString();
			}
		}
	}
}
