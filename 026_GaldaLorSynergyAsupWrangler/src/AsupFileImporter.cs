/*
 * Turns a folder of ASUP files into an AsupSearchResults set with one system row and one ASUP row.
 * CreateSearchResultsFromFolder builds the blank set and stores every file as a section keyed by
 * its name. If no asup_info section came from the files, it synthesizes one from a SYSCONFIG-A
 * file found by GetAsupFiles. A static helper marks the first two ASUP rows as each other's
 * partner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Asup.Parsing;
using System.IO;

namespace GaldaLor.Synergy.Asup.Wrangler
{
	public class AsupFileImporter
	{
		/// <summary>
		/// Exact file names accepted, compared case-insensitively, so "sysconfig-a.TXT" counts but
		/// "SYSCONFIG-A.bak" does not.
		/// </summary>
		private string[] fileNamesToSense = new string[] { "SYSCONFIG-A", "SYSCONFIG-A.txt" };

		public bool DoesFolderContainAsupFiles ( string strFolderPath )
		{
			bool doesContainAsups = false;
			FileInfo[] files = GetAsupFiles ( strFolderPath );
			if ( files == null )
				return false;

			if ( files != null )
				doesContainAsups = ( files.Length > 0 );
			return doesContainAsups;
		}

		/// <summary>
		/// Never returns null: a null or empty path, a path DirectoryInfo rejects, or a missing
		/// folder yields an empty array. The wildcard narrows the listing before the exact-name
		/// check.
		/// </summary>
		private FileInfo[] GetAsupFiles ( string folderPath )
		{
			List<FileInfo> puts = new List<FileInfo> ( );
			if ( folderPath != null && folderPath.Length > 0 )
			{
				DirectoryInfo di = null;
				try
				{
					di = new DirectoryInfo ( folderPath );
				}
				catch ( Exception )
				{
					di = null;
				}

				if ( di != null && di.Exists )
				{
					FileInfo[] files = di.GetFiles ( "SYSCONFIG-A.*" );
					if ( files != null )
					{
						for ( int i = 0; i < files.Length; i++ )
						{
							for ( int j = 0; j < fileNamesToSense.Length; j++ )
							{
								if ( StringComparer.InvariantCultureIgnoreCase.Compare ( files[i].Name, fileNamesToSense[j] ) == 0 )
								{
									puts.Add ( files[i] );
									break;
								}
							}
						}
					}
				}
			}
			return puts.ToArray ( );
		}

		// this will inspect the folder, find the SYSCONFIG file, and return
		// the info section it has - just the section stuff, not the XML version
		public string ParseAsupInfoFromFolder ( string strFolder )
		{
			// Keeps the first non-empty info among the candidates, or an empty string if none
			// gives any.
			string strOut = string.Empty;
			FileInfo[] files = GetAsupFiles ( strFolder );
			if ( files != null )
			{
				foreach ( var fi in files )
				{
					strOut = ParseAsupInfoFromSysconfigFile ( fi.FullName );
					if ( strOut.Length > 0 )
						break;
				}
			}
			return strOut;
		}

		/// <summary>
		/// A missing file gives an empty string; otherwise the whole text goes to
		/// BuildsSyntheticAsupInfoSection.
		/// </summary>
		private string ParseAsupInfoFromSysconfigFile ( string fileName )
		{
			if ( File.Exists ( fileName ) == false )
				return string.Empty;

			using ( FileStream fs = new FileStream ( fileName, FileMode.Open, FileAccess.Read ) )
			{
				using ( StreamReader sr = new StreamReader ( fs ) )
				{
					BuildsSyntheticAsupInfoSection analyzer = new BuildsSyntheticAsupInfoSection ( sr.ReadToEnd ( ) );
					return analyzer.AsupInfo;
				}
			}
		}

		public AsupSearchResults CreateSearchResultsFromFolder ( string folderPath )
		{
			AsupSearchResults puts = null;
			if ( folderPath != null )
			{
				// Create a blank AsupSearchResults object
				string asupID = string.Format ( "AE{0}", folderPath.GetHashCode ( ) );
				puts = CreateBlankAsupResults ( asupID );
				// extract the actual asup data from the DirectoryInfo object
				DirectoryInfo di = new DirectoryInfo ( folderPath );

				AsupSearchResults.FoundAsupRow asupRow = (AsupSearchResults.FoundAsupRow) puts.FoundAsup.Rows[0];

				// Every file in the folder is loaded, not only SYSCONFIG-A, and a missing folder
				// makes GetFiles throw.
				foreach ( FileInfo fi in di.GetFiles ( ) )
				{
					string strContents;
					using ( FileStream fs = new FileStream ( fi.FullName, FileMode.Open, FileAccess.Read, FileShare.Read ) )
					using ( StreamReader sr = new StreamReader ( fs ) )
					{
						strContents = sr.ReadToEnd ( );
						sr.Close ( );
					}

					string fileName = fi.Name;
					// Only the last extension is dropped: "SYSCONFIG-A.txt" becomes "SYSCONFIG-A"
					// and "a.b.c" becomes "a.b", so files that differ only in extension share a
					// key.
					int ix = fileName.LastIndexOf ( '.' );
					if ( ix >= 0 )
					{
						fileName = fileName.Substring ( 0, ix );
					}

					asupRow [ fileName ] = strContents;
				}

				if ( asupRow.Contents.SectionContents.ContainsKey ( "asup_info" ) == false )
				{
					string strAsupInfo = ParseAsupInfoFromFolder ( folderPath );
					asupRow [ "asup_info" ] = strAsupInfo;
				}
				asupRow.Date = DateTime.Now;
				asupRow.Subject = folderPath;
			}

			return puts;
		}

		/// <summary>
		/// Builds a "file" search query, one system row whose SYS_ID is asupID, and one ASUP row
		/// with the same identifier linked to it; a null ID gives null.
		/// </summary>
		private AsupSearchResults CreateBlankAsupResults ( string asupID )
		{
			AsupSearchResults puts = null;
			if ( asupID != null )
			{
				puts = new AsupSearchResults ( );
				AsupSearchResults.SearchQueryRow fileSearch = puts.SearchQuery.FindOrCreateSearchQueryRow ( "file" );
				AsupSearchResults.FoundSystemRow fsRow = puts.FoundSystem.NewFoundSystemRow ( );
				fsRow.SYS_ID = asupID;
				fsRow.QueryRow = fileSearch;
				puts.FoundSystem.AddFoundSystemRow ( fsRow );

				AsupSearchResults.FoundAsupRow row = puts.FoundAsup.NewFoundAsupRow ( );
				row.AsupIdentifier = asupID;
				row.FoundSystemRow = fsRow;
				row.AsupFetchUrl = MakeFetchUrl ( asupID );

				puts.FoundAsup.AddFoundAsupRow ( row );
			}
			return puts;
		}

		/// <summary>
		/// Joins the REST API base URL, "fetch" and the ID with slashes, so base B and ID AE-1234
		/// give B/fetch/AE-1234.
		/// </summary>
		private string MakeFetchUrl ( string asupID )
		{
			MakesRawRequestsToTheAsupRestApi sniffer = new MakesRawRequestsToTheAsupRestApi ( );
			string args = string.Format("{0}/{1}/{2}", sniffer.AsupRestApiBaseUrl, "fetch", asupID );
			return args;
		}

		/// <summary>
		/// Fewer than two rows leaves everything unchanged, and rows after index 1 never get a
		/// partner.
		/// </summary>
		public static void AssignMatchingPartnerInformation ( AsupSearchResults ourAsupSearchResults )
		{
			if ( ourAsupSearchResults.FoundAsup.Count < 2 ) return;

			PairUpAsupsGivenTheirIndexNumbers ( ourAsupSearchResults, 1, 0 );
			PairUpAsupsGivenTheirIndexNumbers ( ourAsupSearchResults, 0, 1 );
		}

		private static void PairUpAsupsGivenTheirIndexNumbers ( AsupSearchResults ourAsupSearchResults, int myIndex, int hisIndex )
		{
			AsupSearchResults.FoundAsupRow me = ourAsupSearchResults.FoundAsup[myIndex] as AsupSearchResults.FoundAsupRow;
			AsupSearchResults.FoundAsupRow he = ourAsupSearchResults.FoundAsup[hisIndex] as AsupSearchResults.FoundAsupRow;
			me.MatchingPartnerAsupIdentifier = he.AsupIdentifier;
		}
	}
}
