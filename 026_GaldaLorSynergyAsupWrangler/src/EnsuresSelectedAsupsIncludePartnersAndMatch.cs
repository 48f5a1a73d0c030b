/*
 * Checks whether the first one or two section providers describe a matching pair of partner
 * controllers. For each provider it reads an asup_info section, or builds one from SYSCONFIG-A,
 * and parses "key:value" lines into an AsupInformation. The constructor does all the work, so the
 * result flags and messages are ready as soon as it returns. When a check fails, the problem is
 * written to the message of the host that was found wrong, not to the host that held the
 * expectation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using GaldaLor.Synergy.Asup.Fetch;
using GaldaLor.Synergy.Asup.Parsing;

namespace GaldaLor.Synergy.Asup.Wrangler
{
	public class EnsuresSelectedAsupsIncludePartnersAndMatch
	{

		private AsupInformation asup1;
		private AsupInformation asup2;

		private StringBuilder messages1;
		private StringBuilder messages2;


		public EnsuresSelectedAsupsIncludePartnersAndMatch( IEnumerable<ProvidesAsupSectionContent> providers ) {

			// First() throws on an empty sequence. Providers after the second are ignored. With a
			// single provider, asup2 stays null, and TwoControllersSpecified depends on that.
			asup1 = GetAsupInformationFromFolder( providers.First() );

			if ( providers.Count() > 1 )
				asup2 = GetAsupInformationFromFolder( providers.ElementAtOrDefault( 1 ) );

			DetermineMatch();
		}


		public bool MatchOK { get; private set; }
		public bool FirstOK { get; private set; }
		public bool SecondOK { get; private set; }

		/// <summary>
		/// The builders are created in DetermineMatch during construction, so these properties are
		/// never null. Each one is empty when its host passed.
		/// </summary>
		public string FirstMessage { get { return messages1.ToString(); } }
		public string SecondMessage { get { return messages2.ToString(); } }


		#region Gathering info about the ASUPs

		private AsupInformation GetAsupInformationFromFolder( ProvidesAsupSectionContent provider ) {

			return ParseAsupInformationFromString( 
				GetOrSynthesiseAsupInfo( provider ) );
		}

		/// <summary>
		/// asup_info takes priority over SYSCONFIG-A. If neither section exists, null is returned,
		/// and parsing then gives an AsupInformation with every field null.
		/// </summary>
		private static string GetOrSynthesiseAsupInfo( ProvidesAsupSectionContent provider ) {
			if ( provider.Keys.Contains( "asup_info" ) )
				return provider[ "asup_info" ];
			if ( provider.Keys.Contains( "SYSCONFIG-A" ) ) {
				return new BuildsSyntheticAsupInfoSection( provider[ "SYSCONFIG-A" ] ).AsupInfo;
			}
			return null;
		}

		private AsupInformation ParseAsupInformationFromString( string results ) {

			var asupInfo = new AsupInformation();
			if ( results != null ) {

				var lines = results.Split( "\n".ToCharArray() );
				foreach ( var line in lines ) {
					// Only the text between the first and second colon is kept, and nothing is
					// trimmed. For example, "hostname: filer:x" gives " filer". Lines that have no
					// colon are skipped.
					var bits = line.ToString().Split( ":".ToCharArray() );
					if ( bits.Length > 1 )
						AssignAsupInformation( asupInfo, bits[ 0 ], bits[ 1 ] );
				}
			}
			return asupInfo;
		}

		private void AssignAsupInformation( AsupInformation asupInfo, string key, string value ) {

			// Unknown keys are ignored. If a key appears twice, the later line wins.
			switch ( key ) {
				case "hostname":
					asupInfo.HostName = value;
					break;
				case "p0_hostname":
					asupInfo.PartnerHostName = value;
					break;
				case "p0_system_id":
					asupInfo.PartnerSystemId = value;
					break;
				case "sys_version":
					asupInfo.SystemVersion = value;
					break;
				case "sys_version_type":
					asupInfo.SystemVersionType = value;
					break;
				case "system_id":
					asupInfo.SystemId = value;
					break;
			}
		}
		#endregion Gathering info about the ASUPs


		/// <summary>
		/// This is true only when every supplied controller names a partner host. If just one of
		/// two controllers names a partner, the result is false, and both are then reported as not
		/// expecting a partner.
		/// </summary>
		private bool PartnerMatchingRequired {
			get {
				var result = !string.IsNullOrEmpty( asup1.PartnerHostName );
				if ( TwoControllersSpecified ) {
					result &= !string.IsNullOrEmpty( asup2.PartnerHostName );
				}
				return result;
			}
		}


		private bool TwoControllersSpecified {
			get {
				return asup2 != null;
			}
		}


		private void DetermineMatch() {

			MatchOK = true;
			messages1 = new StringBuilder();
			messages2 = new StringBuilder();

			var firstBad = false;
			var secondBad = false;

			// Because there are no braces, the first else pairs with the inner if and the second
			// else with the outer one. The cases are: required with two controllers, compare them;
			// required with one, the partner is missing; not required with two, the partner is
			// unexpected; not required with one, both pass.
			if ( PartnerMatchingRequired ) 
			if ( TwoControllersSpecified ) {

					// Equals is called on the partner host names, which are non-empty here; the
					// system IDs are compared with string.Equals, which accepts a missing value.
					if ( !asup1.PartnerHostName.Equals( asup2.HostName ) ) {
						// Host #1's expectation failed, so the second host is marked bad.
						messages2.AppendFormat( "Host #1 expected partner host name {0}; got {1}\n",
							asup1.PartnerHostName, asup2.HostName );
						secondBad = true;
					}
					if ( !asup2.PartnerHostName.Equals( asup1.HostName ) ) {
						messages1.AppendFormat( "Host #2 expected partner host name {0}; got {1}\n",
							asup2.PartnerHostName, asup1.HostName );
						firstBad = true;
					}

					if ( !string.Equals( asup1.PartnerSystemId, asup2.SystemId ) ) {
						messages2.AppendFormat( "Host #1 expected partner system ID {0}; got {1}\n",
							asup1.PartnerSystemId, asup2.SystemId );
						secondBad = true;
					}
					if ( !string.Equals( asup2.PartnerSystemId, asup1.SystemId ) ) {
						messages1.AppendFormat( "Host #2 expected partner system ID {0}; got {1}\n",
							asup2.PartnerSystemId, asup1.SystemId );
						firstBad = true;
					}

				} else {
					// Only one controller was given but it names a partner, so the absent second
					// is flagged.
					messages2.AppendLine( "Host #1 expects a partner; none specified\n" );
					secondBad = true;
				}

			else
				if ( TwoControllersSpecified ) {
					messages1.AppendLine( "Host #2 does not expect a partner\n" );
					messages2.AppendLine( "Host #1 does not expect a partner\n" );
					firstBad = true;
					secondBad = true;
				}

			FirstOK = !firstBad;
			SecondOK = !secondBad;
			// This replaces the true set at the start of the method, so the match holds only when
			// neither host was flagged.
			MatchOK = FirstOK && SecondOK;
		}



		public class AsupInformation
		{
			public string HostName { get; set; }
			public string PartnerHostName { get; set; }
			public string SystemId { get; set; }
			public string PartnerSystemId { get; set; }
			public string SystemVersion { get; set; }
			public string SystemVersionType { get; set; }
		}

	}
}
