/*
 * Exercises the file-system helpers against real folders: find-files wildcard matching, near-miss
 * path suggestions, recursive listing with a bail check and an error handler, and recursive
 * deletion. The folder tests build their files inside a TempFolder. The paths they assert are the
 * ones TempFolder.File returns. The matcher cases each run twice, so both a first match and a
 * repeated one are checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Garvavia.FileSystem;
using Xunit;

namespace Garvavia.Tests {
	public class FileSystemTests {
		/// <summary>
		/// Matching ignores case, so Notes.TXT matches *.txt. A ';' separates alternative patterns,
		/// so any of them may match. A blank pattern, a null pattern and a pattern containing ':'
		/// match nothing.
		/// </summary>
		[Theory]
		[InlineData("*.txt", "Notes.TXT", true)]
		[InlineData("*.txt", "notes.txtx", true)]     // a three-letter extension also matches longer ones
		[InlineData("*.ab", "notes.abc", false)]      // other lengths must end exactly
		[InlineData("*.t?t", "notes.txtx", false)]    // so must patterns with '?'
		[InlineData("report?.csv", "report1.csv", true)]
		[InlineData("*", "anything", true)]
		[InlineData("*.log;*.txt", "notes.txt", true)]
		[InlineData("*.log", "notes.txt", false)]
		[InlineData("  ", "notes.txt", false)]
		[InlineData(null, "notes.txt", false)]
		[InlineData("a:b", "a:b", false)]
		public void FindFilesMatcher_MatchesLikeWindowsFindFiles(string pattern, string name, bool expected) {
			Assert.Equal(expected, FindFilesMatcher.IsFindFilesPatternMatch(pattern, name));
			Assert.Equal(expected, FindFilesMatcher.IsFindFilesPatternMatch(pattern, name)); // again, from the cache
		}

		[Fact]
		public void PathSuggestion_NamesTheNearestFileInTheFolder() {
			using (var temp = new TempFolder()) {
				// TempFolder.File creates the file under the folder and returns its full path. The
				// suggestion must quote exactly that path.
				string report = temp.File("report.txt");
				temp.File("summary.txt");
				// 'repot.txt' is one letter short of 'report.txt' and far from 'summary.txt', so
				// the suggestion names report.txt.
				string suggestion = PathUtilities.PathSuggestion(Path.Combine(temp.Path, "repot.txt"));
				Assert.EndsWith("Did you mean '" + report + "'?", suggestion);
			}
		}

		[Fact]
		public void PathSuggestion_ExplainsWhatItCannotSuggest() {
			using (var temp = new TempFolder()) {
				// An empty folder that exists gets an explanatory message. A missing folder or a
				// relative path gets an empty string. Null and whitespace input each get a message
				// naming the problem.
				Assert.Contains("The directory is empty", PathUtilities.PathSuggestion(Path.Combine(temp.Path, "a.txt")));
				Assert.Equal(string.Empty, PathUtilities.PathSuggestion(Path.Combine(temp.Path, "missing", "a.txt")));
				Assert.Equal(string.Empty, PathUtilities.PathSuggestion("relative.txt"));
				Assert.Contains("null", PathUtilities.PathSuggestion(null));
				Assert.Contains("whitespace", PathUtilities.PathSuggestion(" "));
			}
		}

		[Fact]
		public void GetFiles_ListsRootFilesFirstThenSubfoldersDepthFirst() {
			using (var temp = new TempFolder()) {
				// The files are created out of listing order, so the assertion checks the walk's
				// order: root first, then a, then a/b. skip.txt is filtered out by *.log.
				string deep = temp.File(Path.Combine("a", "b", "deep.log"));
				string inA = temp.File(Path.Combine("a", "a.log"));
				temp.File(Path.Combine("a", "skip.txt"));
				string top = temp.File("top.log");
				Assert.Equal(new[] { top, inA, deep }, Garvavia.FileSystem.Directory.GetFiles(temp.Path, "*.log"));
			}
		}

		[Fact]
		public void GetFiles_BailCheckStopsTheWalkAndKeepsWhatWasFound() {
			using (var temp = new TempFolder()) {
				string top = temp.File("top.log");
				temp.File(Path.Combine("a", "a.log"));
				// The bail check is true from the start, yet top.log in the root is still
				// returned. The walk stops before it descends into a.
				Assert.Equal(new[] { top }, Garvavia.FileSystem.Directory.GetFiles(temp.Path, "*.log", null, () => true));
			}
		}

		[Fact]
		public void GetFiles_ReportsErrorsToTheHandlerInsteadOfThrowing() {
			var errors = new List<Exception>();
			string missing = Path.Combine(Path.GetTempPath(), "garvavia-missing-" + Guid.NewGuid().ToString("N"));
			// The folder name carries a fresh GUID, so it does not exist. Listing it returns no
			// files and passes the exception to the handler.
			Assert.Empty(Garvavia.FileSystem.Directory.GetFiles(missing, "*", (s, e) => errors.Add(e.ThrownException)));
			Assert.NotEmpty(errors);
		}

		[Fact]
		public void RecursiveDeleteAll_RemovesTheWholeTree() {
			// No using block here: the code under test deletes the folder itself, and the test
			// then checks that it is gone.
			var temp = new TempFolder();
			temp.File(Path.Combine("a", "b", "c.txt"));
			Garvavia.FileSystem.Directory.RecursiveDeleteAll(temp.Path);
			Assert.False(System.IO.Directory.Exists(temp.Path));
			Garvavia.FileSystem.Directory.RecursiveDeleteAll(temp.Path); // a missing folder is no error
		}
	}
}
