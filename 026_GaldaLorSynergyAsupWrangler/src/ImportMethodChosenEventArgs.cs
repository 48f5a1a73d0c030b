/*
 * Event data carrying the chosen ImportMethod, fixed at construction and also used as its string
 * form.
 */
using System;

namespace GaldaLor.Synergy.Asup.Wrangler
{
	public class ImportMethodChosenEventArgs : EventArgs
	{
		public ImportMethodChosenEventArgs(ImportMethod importMethod)
		{
			ImportMethod = importMethod;
		}

		public ImportMethod ImportMethod { get; private set; }

		public override string ToString()
		{
			return ImportMethod.ToString();
		}
	}
}
