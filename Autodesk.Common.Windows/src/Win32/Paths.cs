/*
 * Path helpers built on Win32 calls: one restores the shell casing of an existing path, and the
 * other tells whether a path's drive letter was created by subst.
 */
using System;
using System.IO;
using System.Text;

namespace Autodesk.Common.Windows.Win32
{
    public static partial class NativeHelpers
    {
        public static class Paths
        {
            public static string GetPathWithShellCasing(string existingPath)
            {
                StringBuilder shortPath = new StringBuilder(1024);
                StringBuilder longPath = new StringBuilder(1024);

                // Convert the path to its short version to remove unwanted shell casing.
                if (NativeMethods.Paths.GetShortPathName(existingPath, shortPath, shortPath.Capacity) == 0)
                    return existingPath;

                // Then convert it to its long path to get a path with shell casing.
                if (NativeMethods.Paths.GetLongPathName(shortPath.ToString(), longPath, longPath.Capacity) == 0)
                    return existingPath;

                // For example, "c:\DATA\report.TXT" comes back with each name cased as stored on
                // disk. Both conversions need the path to exist, and if either one fails the input
                // is returned unchanged.
                return longPath.ToString();
            }

            public static bool IsSubstPath(string path)
            {
                const int QUERY_DOS_DEVICE_MAX_CHARS = 250;

                if (path == null)
                    throw new ArgumentNullException("path");

                StringBuilder sbPath = new StringBuilder(QUERY_DOS_DEVICE_MAX_CHARS);

                string pathRoot = null;
                try
                {
                    // GetPathRoot turns "X:\work\a.txt" into "X:\", and removing the backslash
                    // leaves "X:", the device name form that QueryDosDevice takes. An
                    // ArgumentException from a malformed path counts as not subst.
                    pathRoot = Path.GetPathRoot(path).Replace("\\", "");
                }
                catch (ArgumentException)
                {
                    return false;
                }

                if (NativeMethods.Paths.QueryDosDevice(pathRoot, sbPath, QUERY_DOS_DEVICE_MAX_CHARS) == 0)
                {
                    return false;
                }

                // A subst drive maps to a target such as \??\C:\work, while a real volume maps to
                // a \Device\ name, so the \??\ prefix marks a subst drive. A failed query also
                // yields false.
                return sbPath.ToString().StartsWith(@"\??\");
            }
        }
    }
}
