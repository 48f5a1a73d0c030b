/*
 * Parses text such as "a=1, b" into string key/value pairs and writes it back in the same shape.
 * The string constructor splits the text at commas, then splits each item at '='. A bare key is
 * stored with a null value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.CommonMath
{
	/// <summary>
	/// A dictionary used to handle comma-delimited key-value pairs.
	/// </summary>
	public class CommaDelimitedDictionary : Dictionary<string, string>
	{
		/// <summary>
		/// The pattern also consumes whitespace after each comma, so "a=1,  b" yields the item "b"
		/// with no leading spaces.
		/// </summary>
		private static readonly Regex SplitStringToDictionaryItems = new Regex(@",\s*");
		private static readonly Regex SplitKeyFromValue = new Regex(@"\=");

		public CommaDelimitedDictionary()
		{
		}
		public CommaDelimitedDictionary(string commaDelimitedSomethingString)
		{
			ImportCommaDelimitedSomethingString(commaDelimitedSomethingString);
		}

		public override string ToString()
		{
			// Example: {a: "1", b: null} becomes "a=1, b".
			return string.Join(", ", this.Select(pair => ConvertOneKeyValuePairToString(pair)).ToArray());
		}

		private string ConvertOneKeyValuePairToString( KeyValuePair<string, string> pair )
		{
			if (string.IsNullOrEmpty(pair.Value))
			{
				return pair.Key;
			}
			return pair.Key + "=" + pair.Value;
		}

		private void ImportCommaDelimitedSomethingString(string commaDelimitedSomethingString)
		{
			if (string.IsNullOrEmpty(commaDelimitedSomethingString)) return;

			string[] items = SplitStringToDictionaryItems.Split(commaDelimitedSomethingString);
			foreach (string item in items)
			{
				SplitAndAddKeyValuePair(item);
			}
		}

		private void SplitAndAddKeyValuePair(string keyValueString)
		{
			// Empty items come from input such as "a,,b" or a trailing comma, and they are
			// skipped.
			if (string.IsNullOrEmpty(keyValueString)) return;

			string[] splitResults = keyValueString.Split('=');
			if (splitResults.Length == 0) return;

			string key = splitResults[0];
			string value = null; // the default is not to have the value at all.
			if (splitResults.Length == 2)
			{
				value = splitResults[1].TrimEnd(); // not going to worry to much about multiple =, for now.
			}
			AddKeyValuePairToDictionary(key, value);
		}

		private void AddKeyValuePairToDictionary(string key, string value)
		{
			// The indexer is used instead of Add, so a repeated key keeps its last value rather
			// than throwing.
			this[key] = value;
		}
	}
}
