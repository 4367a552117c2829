/*
 * Formats a byte count as a readable size in KB, MB or GB with localized suffixes, and GetFormat
 * hands itself out as the custom formatter. Values that cannot convert to decimal fall back to
 * their ToString, and null gives null.
 */
using System;
using System.Globalization;
using Comet.Common.Utilities.Resource;

namespace Comet.Common.Utilities.Display
{
	public class FileSizeFormatProvider : IFormatProvider, ICustomFormatter
	{
		private static readonly decimal OneKiloByte = 1024M;
		private static readonly decimal OneMegaByte = OneKiloByte * 1024M;
		private static readonly decimal OneGigaByte = OneMegaByte * 1024M;

		public object GetFormat(Type formatType)
		{
			if (formatType == typeof(ICustomFormatter))
			{
				return this;
			}

			return null;
		}

		public string Format(string format, object arg, IFormatProvider formatProvider)
		{
			if (arg == null)
			{
				return null;
			}

			decimal size;
			var decimals = 0;
			string suffix;
			try
			{
				size = Convert.ToDecimal(arg, CultureInfo.CurrentCulture);
			}
			catch (Exception e) when (e is FormatException || e is InvalidCastException)
			{
				return arg.ToString();
			}

			if (size >= OneGigaByte)
			{
				size = size / OneGigaByte;
				suffix = Comet.Common.Utilities.Resource.Resources.FileSizeGigabyte;
				// One decimal is shown only below 10 units and when the value is not whole, so 1.5
				// GB shows as 1.5 and 12.3 GB shows as 12.
				if (size < 10 && decimal.Round(size, 0) != size)
				{
					decimals = 1;
				}
			}
			else if (size >= OneMegaByte)
			{
				size = size / OneMegaByte;
				suffix = Comet.Common.Utilities.Resource.Resources.FileSizeMegabyte;
				if (size < 10 && decimal.Round(size, 0) != size)
				{
					decimals = 1;
				}
			}
			else if (size >= OneKiloByte)
			{
				// Kilobytes always get zero decimals, so 1600 bytes is 1.5625 KB and shows as 2.
				size = size / OneKiloByte;
				suffix = Comet.Common.Utilities.Resource.Resources.FileSizeKilobyte;
			}
			else
			{
				// Anything under 1 KB, including zero and negative values, is shown as 1 KB.
				size = decimal.One;
				suffix = Comet.Common.Utilities.Resource.Resources.FileSizeKilobyte;
			}

			return string.Format(CultureInfo.CurrentCulture, "{0:N" + decimals + "} {1}", size, suffix);
		}
	}
}
