/*
 * Deletes directory trees and collects file paths recursively, passing exceptions to an optional
 * error callback instead of throwing them. GetFiles lists a folder's subdirectories, adds that
 * folder's matching files through GetFilesInDirectory, then recurses into each subdirectory in
 * turn. Results come out in pre-order: a folder's own files come before those of its subfolders.
 */
using System;
using System.Collections.Generic;

using System.IO;

namespace Garvavia.FileSystem
{
	public class Directory
	{
		/// <summary>
		/// The handler returns true to stop the search early.
		/// </summary>
		public delegate bool BailCheckHandler(); //return bool is our vote to bail out or not

		/// <summary>
		/// A missing path returns silently. A directory that vanishes between the existence check
		/// and Delete is also ignored, but any other exception propagates.
		/// </summary>
		public static void RecursiveDeleteAll(string path)
        {
            if (!System.IO.Directory.Exists(path))
                return;

            try
            {
                DirectoryInfo directory = new DirectoryInfo(path);
                // Only the top directory's ReadOnly flag is cleared. Files and subdirectories keep
                // their attributes.
                directory.Attributes = directory.Attributes & ~FileAttributes.ReadOnly;
                directory.Delete(true);
            }
            catch(DirectoryNotFoundException)
            {

            }
        }

        /// <summary>
        /// Does nothing when no handler is given. The sender is null because every caller is
        /// static.
        /// </summary>
        private static void CallExceptionHandle(System.EventHandler<ExceptionEventArgs> onError, Exception ex)
        {
            if (onError == null) return;
            var args = new ExceptionEventArgs()
            {
                ThrownException = ex
            };
            onError.Invoke(null, args);
        }

        public static List<string> GetFiles(string pathRoot,
                                            string pattern,
                                            System.EventHandler<ExceptionEventArgs> onError = null,
                                            BailCheckHandler onBailCheck = null)
        {
            var results = new List<string>();
            var subDirectories = new List<string>();

            try
            {
                // If listing subdirectories fails, the list stays empty, so only this folder's own
                // files are returned and the error goes to onError.
                subDirectories.AddRange(System.IO.Directory.GetDirectories(pathRoot));
            }
            catch (Exception ex)
            {
                if (onError != null)
                {
                    CallExceptionHandle(onError, ex);
                }
            }

            results.AddRange(GetFilesInDirectory(pathRoot, pattern, onError));

            foreach (var subDirectory in subDirectories) 
            {
                // The check runs only between subdirectories, so the files gathered so far are
                // returned. The parent's loop then calls the check again, so stopping the whole
                // walk depends on the handler continuing to return true.
                if (onBailCheck != null && onBailCheck())
                {
                    return results;
                }
                results.AddRange(GetFiles(subDirectory, pattern, onError, onBailCheck));
            }

            return results;
        }

        /// <summary>
        /// Reports any listing failure and returns an empty list. The pattern follows the
        /// search-pattern rules of System.IO.Directory.GetFiles.
        /// </summary>
        private static List<string> GetFilesInDirectory(string pathRoot,
                                                        string pattern,
                                                        System.EventHandler<ExceptionEventArgs> onError = null)
        {
            string[] tempFilesHolder = new string[] { };
            var results = new List<string>();
            try
            {
                tempFilesHolder = System.IO.Directory.GetFiles(pathRoot, pattern);
            }
            catch (Exception ex)
            {
                CallExceptionHandle(onError, ex);
            }

            foreach (var result in tempFilesHolder)
            {
                results.Add(result);
            }

            return results;
        }
    }
}
