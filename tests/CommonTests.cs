using System;
using System.IO;
using Garvavia.Generics;
using Garvavia.Strings;
using Xunit;

namespace Garvavia.Tests {
	public class CommonTests {
		[Theory]
		[InlineData("Device2", "Device10", -1)]
		[InlineData("device10", "Device9", 1)]
		[InlineData("Device007", "device7", 0)]
		[InlineData("Dev", "Device", -1)]
		[InlineData("a1", "ab", -1)]
		[InlineData(null, "", 0)]
		public void AlphanumComparator_OrdersNumbersByValue(string x, string y, int sign) {
			// Digit runs compare by value and letters ignore case, so "Device2" sorts before
			// "Device10" and "Device007" equals "device7". A null string counts as empty.
			var comparer = new AlphanumComparator<string>();
			Assert.Equal(sign, Math.Sign(comparer.Compare(x, y)));
			// Reversing the arguments must flip the sign, or sorting with this comparer would be
			// unstable.
			Assert.Equal(-sign, Math.Sign(comparer.Compare(y, x)));
		}

		[Theory]
		[InlineData("kitten", "sitting", 3)]
		[InlineData("flaw", "lawn", 2)]
		[InlineData("", "abc", 3)]
		[InlineData("abc", null, 3)]
		[InlineData("same", "same", 0)]
		public void LevenshteinDistance_CountsSingleCharacterEdits(string source, string target, int expected) {
			// kitten -> sitting takes three edits: k->s, e->i and an added g. A null target counts
			// as empty.
			Assert.Equal(expected, StringMethods.LevenshteinDistance(source, target));
		}

		[Fact]
		public void AppendToPathVariable_AddsAFolderOnce() {
			// PATH is process-wide, so it is restored in the finally even when an assertion fails.
			string saved = Environment.GetEnvironmentVariable("PATH");
			try {
				Environment.SetEnvironmentVariable("PATH", null);
				Garvavia.Configuration.Environment.AppendToPathVariable("/opt/Plugin");
				Assert.Equal("/opt/Plugin", Environment.GetEnvironmentVariable("PATH"));

				Environment.SetEnvironmentVariable("PATH", "/bin");
				Garvavia.Configuration.Environment.AppendToPathVariable("/opt/Plugin");
				// This differs only in case from the folder already added, so PATH keeps one
				// entry.
				Garvavia.Configuration.Environment.AppendToPathVariable("/OPT/plugin");
				Assert.Equal("/bin" + Path.PathSeparator + "/opt/Plugin", Environment.GetEnvironmentVariable("PATH"));
			}
			finally { Environment.SetEnvironmentVariable("PATH", saved); }
		}
	}
}
