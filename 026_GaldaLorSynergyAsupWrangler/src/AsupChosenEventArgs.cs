/*
 * Event data carrying the FoundAsupRow a user picked, set once in the constructor and exposed
 * read-only.
 */
using System;

namespace GaldaLor.Synergy.Asup.Wrangler
{
	public class AsupChosenEventArgs : EventArgs
	{
		public AsupChosenEventArgs ( AsupSearchResults.FoundAsupRow chosenAsup )
		{
			this.chosenAsup = chosenAsup;
		}

		public AsupSearchResults.FoundAsupRow ChosenAsup
		{
			get { return chosenAsup; }
		}

		private AsupSearchResults.FoundAsupRow chosenAsup;
	}
}
