/*
 * Extension methods that check a name against one of several allowed-character patterns, each
 * reporting problems through a caller-supplied callback. Every public method picks a pattern and
 * hands off to Validate, which stops at null or empty input but can otherwise report several
 * problems for one name. Callers prefix each message with what the name belongs to.
 */
using System;
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Model.Validation
{
	public static class ONTAPIdentifierIsOK
    {
        public static void ValidateONTAPIdentifier(this string name, Action<string> addError)
        {
            Validate(name, "^[A-Za-z0-9_]+$", addError);
        }
        public static void ValidateHostName(this String name, Action<String> addError)
        {
            Validate(name, "^[A-Za-z0-9_.-]+$", addError);
        }
        public static void ValidateLunName(this string name, Action<string> addError)
        {
            Validate(name, "^[A-Za-z0-9_.}{-]+$", addError);
        }
        public static void ValidateIGroupName(this string name, Action<string> addError)
        {
            Validate(name, "^[A-Za-z0-9_.:-]+$", addError);
        }
        public static void ValidateClusterName(this string name, Action<string> addError)
        {
            Validate(name, "^[A-Za-z0-9_-]+$", addError);
        }
        public static void ValidateCIFSName(this string name, Action<string> addError)
        {
            Validate(name, @"^[^""/\\[\]\:\|\<\>\+\;\,\?\*\=]+$", addError);
        }

        /// <summary>
        /// Whitespace at the ends is reported on its own, then the pattern is matched against the
        /// trimmed name. So " vol1" yields only "begins with whitespace". "   " yields both end
        /// messages plus "contains invalid characters", because the trimmed empty string cannot
        /// satisfy the one-or-more pattern.
        /// </summary>
        private static void Validate(this string name, string pattern, Action<String> addError)
        {
            if (name == null)
            {
                addError("is null");
                return;
            }

            if (name.Length == 0)
            {
                addError("is empty");
                return;
            }

            // Any whitespace character at either end is reported here, tabs included.
            if (char.IsWhiteSpace(name[name.Length - 1]))
            {
                addError("ends with whitespace");
            }

            if (char.IsWhiteSpace(name[0]))
            {
                addError("begins with whitespace");
            }

            if (!Regex.Match(name.Trim(), pattern).Success)
            {
                addError("contains invalid characters");
            }

        }
    }

}
