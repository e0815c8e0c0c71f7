/*
 * Tests whether a file name matches a wildcard pattern, or a semicolon-separated list of patterns.
 * Each pattern is turned into an anchored, case-insensitive regex and stored in a static
 * dictionary keyed by the pattern text. Blank patterns, and patterns with characters from the
 * illegal set, never match. A three-letter extension without '?' also matches longer extensions
 * that start with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garvavia.FileSystem
{
    using System.Text.RegularExpressions;

    public static class FindFilesMatcher
    {
        static readonly Regex HasQuestionMarkRegEx = new Regex("\\?", RegexOptions.Compiled);
        /// <summary>
        /// Matches / : &lt; &gt; | and the double quote. Inside the class, \/ is an escaped slash,
        /// so a backslash is not rejected.
        /// </summary>
        static readonly Regex IllegalCharactersRegex = new Regex("[\\/:<>|\"]", RegexOptions.Compiled);
        /// <summary>
        /// Group 1 is the text after the last dot, with at least one character before the dot. For
        /// "*.txt" the group is "txt". "*." does not match because the extension needs at least one
        /// character.
        /// </summary>
        static readonly Regex CatchExtensionRegex = new Regex(@"^\s*.+\.([^\.]+)\s*$", RegexOptions.Compiled);
        /// <summary>
        /// Appended after a three-letter extension, so "*.htm" becomes ^.*\.htm[^.]*$, which
        /// matches "a.html" but not "a.htm.bak".
        /// </summary>
        static string NonDotCharacters = @"[^.]*";
        static Dictionary<String, Regex> IsFindFilesPatternMemoization = new Dictionary<string, Regex>();

        public static bool ContainsIllegalCharacter(string pattern)
        {
            if (IllegalCharactersRegex.IsMatch(pattern))
            { return true; }
            return false;
        }

        public static bool IsFindFilesPatternMatch(string pattern, string name)
        {
            // A null or whitespace-only pattern never matches.
            if (pattern == null || string.IsNullOrEmpty(pattern.Trim()))
            {
                return false;
            }
            pattern = pattern.Trim();
            if(ContainsIllegalCharacter(pattern))
            { return false;  }
            List<string> patterns = new List<string>();
            if (pattern.Contains(";"))
            {
                // Segments are not trimmed. "*.cs; *.txt" yields " *.txt", whose escaped space
                // must appear literally at the start of the name. An empty segment becomes ^$.
                patterns = new List<string>(pattern.Split(';'));
            }
            else
            {
                patterns.Add(pattern);
            }
            foreach(var currentPattern in patterns)
            {
                // A cached regex only short-cuts a match. On a miss, the regex is rebuilt and
                // stored again.
                if (IsFindFilesPatternMemoization.ContainsKey(currentPattern) &&
                    IsFindFilesPatternMemoization[currentPattern].IsMatch(name))
                { return true; }

                bool hasFileExtension = CatchExtensionRegex.IsMatch(currentPattern);
                bool containsNonDots = false;
                // Any '?' disables the extension widening.
                if (HasQuestionMarkRegEx.IsMatch(currentPattern))
                {
                    containsNonDots = true;
                }
                else if (hasFileExtension)
                {
                    // Only an extension of exactly three characters widens. "*.cs" and "*.html"
                    // match their extensions exactly.
                    containsNonDots = CatchExtensionRegex.Match(currentPattern).Groups[1].Length != 3;
                }

                // Escaping turns * into \* and ? into \?, and the next two replacements map these
                // to .* and . respectively. For example, "a?.txt" becomes ^a.\.txt, then gets
                // [^.]* and $ appended.
                var newRegex = Regex.Escape(currentPattern);
                newRegex = "^" + Regex.Replace(newRegex, @"\\\*", ".*");
                newRegex = Regex.Replace(newRegex, @"\\\?", ".");

                if (!containsNonDots)
                {
                    if (hasFileExtension)
                    {
                        newRegex += NonDotCharacters;
                    }
                }
                newRegex += "$";
                // Each distinct pattern text keeps its compiled regex in the cache for the life of
                // the process.
                Regex mask = new Regex(newRegex, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                IsFindFilesPatternMemoization[currentPattern] = mask;
                if (mask.IsMatch(name))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
