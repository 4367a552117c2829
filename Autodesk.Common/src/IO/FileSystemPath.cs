/*
 * Typed path values. A null string is refused when the value is made, and equality and hashing
 * both use the ordinal case-insensitive comparison, so they agree in hash-based collections.
 */
using System;

namespace Autodesk.Common.IO
{
	public interface IFileSystemPath
	{
		string Value { get; }
	}

	/// <summary>
	/// A path on the file system. Two paths are equal when their text is, ignoring case.
	/// </summary>
	public class FileSystemPath : IFileSystemPath, IEquatable<FileSystemPath>
	{
		public FileSystemPath(string value)
		{
			Value = value ?? throw new ArgumentNullException(nameof(value));
		}

		public string Value { get; }

		/// <summary>
		/// Only the text is compared, not the runtime type, so a FolderPath and a FilePath that
		/// both hold "C:\a" are equal.
		/// </summary>
		public bool Equals(FileSystemPath other) => other != null && string.Equals(Value, other.Value, StringComparison.OrdinalIgnoreCase);

		public override bool Equals(object obj) => Equals(obj as FileSystemPath);

		public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(Value);

		public override string ToString() => Value;
	}

	public sealed class FolderPath : FileSystemPath
	{
		public FolderPath(string value) : base(value)
		{
		}
	}

	public sealed class FilePath : FileSystemPath
	{
		public FilePath(string value) : base(value)
		{
		}
	}
}
