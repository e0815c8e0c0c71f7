using System;
using System.Collections.Generic;

namespace Garvavia.Generics
{
	/// <summary>
	/// Orders text the way people read it: runs of digits compare by their value, so "Device2"
	/// comes before "Device10"; other characters compare ordinally, ignoring case.
	/// </summary>
	public class AlphanumComparator<T> : IComparer<T>
	{
		public int Compare(T x, T y)
		{
			string first = x?.ToString() ?? string.Empty;
			string second = y?.ToString() ?? string.Empty;
			int i = 0, j = 0;
			while (i < first.Length && j < second.Length)
			{
				if (char.IsDigit(first[i]) && char.IsDigit(second[j]))
				{
					int startFirst = i, startSecond = j;
					while (i < first.Length && char.IsDigit(first[i])) i++;
					while (j < second.Length && char.IsDigit(second[j])) j++;
					string numberFirst = first.Substring(startFirst, i - startFirst).TrimStart('0');
					string numberSecond = second.Substring(startSecond, j - startSecond).TrimStart('0');
					int result = numberFirst.Length != numberSecond.Length
						? numberFirst.Length.CompareTo(numberSecond.Length)
						: string.CompareOrdinal(numberFirst, numberSecond);
					if (result != 0)
						return result;
				}
				else
				{
					int result = char.ToUpperInvariant(first[i]).CompareTo(char.ToUpperInvariant(second[j]));
					if (result != 0)
						return result;
					i++;
					j++;
				}
			}
			return (first.Length - i).CompareTo(second.Length - j);
		}
	}
}
