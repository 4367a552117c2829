/*
 * Path helpers: joining a DirectoryInfo with a relative path, and sorting a path string by the
 * kind of drive it lives on. The drive check asks the Windows shell first and falls back to
 * DriveInfo.
 */
using Autodesk.Extensions;
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Comet.Common.Utilities.IO
{
    public static class DirectoryInfoExtensions
    {
        /// <summary>
        /// path2 goes to Path.Combine unchanged, so if it is rooted it replaces the directory's
        /// path.
        /// </summary>
        public static string Combine(this DirectoryInfo path1, string path2)
        {
            if (path1 == null)
            {
                throw new ArgumentNullException(nameof(path1));
            }
            return Path.Combine(path1.FullName, path2);
        }

        [DllImport("shlwapi.dll")]
        private static extern bool PathIsNetworkPath(string pszPath);
        
        /// <summary>
        /// Despite the name, returns a DriveType, not a bool. It gives Network when the shell API
        /// reports a network path. Otherwise it returns the drive type of the path's root, or
        /// Unknown when DriveInfo throws, for example on a relative path whose root is empty.
        /// </summary>
        public static DriveType IsNetworkPath(this string filePath)
        {
            DriveType driveType = DriveType.Unknown;
            if (PathIsNetworkPath(filePath))
            {
                driveType = DriveType.Network;
            }
            else
            {
                try
                {
                    DriveInfo drive = new DriveInfo(Path.GetPathRoot(filePath));
                    driveType = drive.DriveType;
                }
                catch { }
            }
            return driveType;
        }
    }
}
