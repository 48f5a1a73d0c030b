/*
 * Holds one ASUP's host name, serial, ID, subject and date for the review control's metadata grid.
 */
using System;

namespace GaldaLor.Synergy.Asup.Wrangler
{
	public class AsupDetails
	{
		public String HostName { get; set; }

		public String HostSerial { get; set; }

		public String AsupID { get; set; }

		public String Subject { get; set; }

		public DateTime Date { get; set; }
	}
}
