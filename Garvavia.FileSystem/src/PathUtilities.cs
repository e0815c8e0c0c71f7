/*
 * Builds a human-readable hint explaining why a path may be unusable, or returns an empty string.
 * For a rooted path it first checks that the root's drive exists. If the parent directory exists,
 * it suggests the file there whose name has the smallest Levenshtein distance to the requested
 * name. Relative paths, and rooted paths whose directory is missing, fall through to the empty
 * string.
 */
using System;

namespace Garvavia.FileSystem
{
    using System.IO;
    using Strings;

    public class PathUtilities
    {
        /// <summary>
        /// Null and whitespace inputs get distinct messages before any disk access.
        /// </summary>
        public static string PathSuggestion(string path)
        {
            if(path == null)
            {return "The selected path was a null string."; }

            if(string.IsNullOrWhiteSpace(path))
            {return "The selected path was empty or consisted of only whitespace characters."; }

            bool absolutePath = Path.IsPathRooted(path);

            if (absolutePath)
            {
                // For "C:\dir\f.txt" this is "C:\", which DriveExists reduces to "C".
                string driveLetter = Path.GetPathRoot(path);
                if (!DriveExists(driveLetter))
                {
                    return string.Format(
                        "The selected path was '{0}' but we were unable to find the '{1}' drive. Are you sure this drive is correct?"
                        , path, driveLetter
                        );
                }

                // For "C:\dir\f.txt" this gives "C:\dir" and "f.txt". For a bare root the
                // directory is null, Directory.Exists returns false, and the method returns empty.
                string directory = Path.GetDirectoryName(path);
                string file = Path.GetFileName(path);
                if (System.IO.Directory.Exists(directory))
                {
                    // Lists only the files directly in that directory, not subfolders.
                    string[] filesInDir = System.IO.Directory.GetFiles(directory);
                    if(filesInDir.Length == 0)
                    {
                        return string.Format("The selected path was '{0}' but we were unable to find '{1}' in that directory. The directory is empty. Are you sure you have the correct directory?"
                                                , path, file);
                    }
                    // Strict less-than keeps the first of several equally close files, in the
                    // order GetFiles returned them. The suggestion is the full path, while the
                    // comparison uses names only.
                    int minimumLevenshteinDistance = Int32.MaxValue;
                    string fileWithMinDistance = string.Empty;
                    foreach(var availableFile in filesInDir)
                    {
                        var levenshteinDistance = StringMethods.LevenshteinDistance(file, Path.GetFileName(availableFile));
                        if(levenshteinDistance < minimumLevenshteinDistance)
                        {
                            minimumLevenshteinDistance = levenshteinDistance;
                            fileWithMinDistance = availableFile;
                        }
                    }
                    return string.Format("The selected path was '{0}' but we were unable to find the file '{1}' in that directory. Did you mean '{2}'?",
                        path, file, fileWithMinDistance);
                }
            }

            // An empty string means there is no hint to give.
            return string.Empty;
        }
        /// <summary>
        /// Compares after dropping ":" and "\", ignoring case, so "C:\", "c:" and "C" all match drive "C:\".
        /// </summary>
        public static bool DriveExists(string driveLetter)
        {
            //we will remove any \ and : cause those are for humans, not the drives
            driveLetter = driveLetter.Replace(":", "").Replace("\\", "");

            // Each drive's name, such as "D:\", is stripped to "D" and compared without regard to
            // case.
            foreach (var drive in System.IO.DriveInfo.GetDrives())
            {
                var currentDrive = drive.ToString().Replace(":", "").Replace("\\", "");
                if (string.Equals(driveLetter, currentDrive, StringComparison.OrdinalIgnoreCase))
                { return true; }
            }

            return false;
        }
    }
}
