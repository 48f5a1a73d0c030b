/*
 * Decides at construction whether SYSCONFIG-A, SYSCONFIG-R or LUN-CONFIGURATION is present with
 * real content yet has no line matching the patterns expected for that section. Each check returns
 * false for a missing section. A section also counts as fine when any trimmed line matches one of
 * its expressions, or when it holds only blank and '='-prefixed lines. IsExist is the OR of the
 * three checks, evaluated in that order and stopping at the first true.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing
{
	public class DetermineWrappedContent
	{
		public DetermineWrappedContent(Dictionary<string, string> sectionsContent)
		{
			asupSections = sectionsContent;
			IsExist = CheckSysconfigAContent() || CheckSysconfigRContent() || CheckLunConfigurationContent();
		}


		public bool IsExist { get; private set; }


		private bool CheckSysconfigAContent()
		{
			if (!asupSections.ContainsKey("SYSCONFIG-A"))
			{
				return false;
			}

			var expressions = new List<Regex>
		    {
		        Expressions.SyntheticAsupInfo.LookForSystemIdWithPartnerDetails,
		        Expressions.SyntheticAsupInfo.LookForSystemIdOnly
		    };

		    return !ReadContentLineByLineAndFindMatch(expressions, asupSections["SYSCONFIG-A"]);
		}


		private bool CheckSysconfigRContent()
		{
			if (!asupSections.ContainsKey("SYSCONFIG-R"))
			{
				return false;
			}

			// A SYSCONFIG-R line passes if it matches the disk pattern or names a Virtual Switch.
			var expressions = new List<Regex>
		    {
		        Expressions.SysConfigR.DiskMatcher,
		        new Regex(@"Virtual\s+Switch")
		    };

		    return !ReadContentLineByLineAndFindMatch(expressions, asupSections["SYSCONFIG-R"]);
		}


		private bool CheckLunConfigurationContent()
		{
			if (!asupSections.ContainsKey("LUN-CONFIGURATION"))
			{
				return false;
			}

			var expressions = new List<Regex> 
		    {
		        Expressions.LunConfiguration.LookForLunConfiguration
		    };

		    return !ReadContentLineByLineAndFindMatch(expressions, asupSections["LUN-CONFIGURATION"]);
		}


		/// <summary>
		/// Returns true as soon as a line matches, or when no line has content. NUL characters are
		/// trimmed from both ends first. Lines starting with '=' are still tested against the
		/// expressions but do not make the content non-empty. For example, content of ===== and
		/// blank lines returns true, so the caller reports no wrapping.
		/// </summary>
		private bool ReadContentLineByLineAndFindMatch(List<Regex> expressions, string content)
		{
			var foundMatch = false;
			var isEmptyContent = true;
			content = content.Trim('\0');

			using (var reader = new StringReader(content))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					line = line.Trim();

					if (!string.IsNullOrEmpty(line) && !line.StartsWith("="))
					{
						isEmptyContent = false;
					}

					if (!string.IsNullOrEmpty(line))
					{
						// Both branches give the same result; the single-expression overload
						// handles the one-pattern case.
						if (expressions.Count > 1)
						{
							foundMatch = CheckIfMatchFound(expressions, line);
						}
						else
						{
							foundMatch = CheckIfMatchFound(expressions[0], line);
						}

						if (foundMatch)
						{
							break;
						}
					}
				}
			}

			return foundMatch || isEmptyContent;
		}


		private static bool CheckIfMatchFound(List<Regex> expressions, string line)
		{
			var foundMatch = false;

			foreach (var expression in expressions)
			{
				foundMatch = expression.Match(line).Success;
				if (foundMatch)
				{
					break;
				}
			}

			return foundMatch;
		}


		private static bool CheckIfMatchFound(Regex expression, string line)
		{
			return expression.Match(line).Success;
		}


		private Dictionary<string, string> asupSections;
	}
}
