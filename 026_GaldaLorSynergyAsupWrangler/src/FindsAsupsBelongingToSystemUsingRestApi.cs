/*
 * Finds a system's ASUPs by calling the ASUP REST API with its system ID and serial number,
 * parsing the XML reply and filling a FoundAsup table. If the reply reports SUCCESS with a zero or
 * missing results_count, a second request asks for the latest ASUP instead. That request goes to
 * ".../latest_asup" when a filter is given and to ".../latest_asup/all" otherwise. Rows go through
 * the optional filter. A row that breaks a table constraint is dropped silently, so the first of
 * any conflicting rows is kept.
 */
using System;
using System.Data;
using System.Xml;

namespace GaldaLor.Synergy.Asup.Wrangler
{
	public class FindsAsupsBelongingToSystemUsingRestApi : IFindAsupsBelongingToSystems
	{

		public FindsAsupsBelongingToSystemUsingRestApi() {
			RawApiRequestor = new MakesRawRequestsToTheAsupRestApi();
		}

		public IMakeRawRequestsToTheAsupRestApi RawApiRequestor { get; set; }

		public AsupSearchResults.FoundAsupDataTable FindAsupsByAsupSystemId( string sys_id, string sys_serial_no ) {
			// Passing a null filter keeps every row and selects the latest_asup/all fallback.
			return FindAsupsByAsupSystemId( sys_id, sys_serial_no, null );
		}

		public AsupSearchResults.FoundAsupDataTable FindAsupsByAsupSystemId( string sys_id, string sys_serial_no,
										  Func<AsupSearchResults.FoundAsupRow, bool> filter ) {

			var apiResponse = RawApiRequestor.GetRawResponse( "system_id/{0}/sys_serial_no/{1}/all", sys_id, sys_serial_no );

			var response_doc = new XmlDocument();
			// With a null resolver, external resources referenced by the XML are not fetched while
			// it loads.
			response_doc.XmlResolver = null;
			response_doc.LoadXml( apiResponse );

			var resultStatus = response_doc.SelectSingleNode( "//status" );
			if ( resultStatus != null ) {
				var statusCode = resultStatus.SelectNodes( "status_code" ).Item( 0 ).InnerText;
				if ( "SUCCESS".Equals( statusCode ) ) {

					var resultsCount = response_doc.SelectSingleNode( "//results" ).Attributes[ "results_count" ];
					// A missing results_count counts as zero, which also triggers the fallback. A
					// non-numeric value makes int.Parse throw.
					var resultsCountValue = resultsCount != null ? resultsCount.Value : "0";

					if ( int.Parse( resultsCountValue ) == 0 ) {

						var uriSuffix = filter != null
							? "system_id/{0}/sys_serial_no/{1}/latest_asup"
							: "system_id/{0}/sys_serial_no/{1}/latest_asup/all";
						
						apiResponse = RawApiRequestor.GetRawResponse( uriSuffix, sys_id, sys_serial_no );
						// LoadXml replaces the whole document, so the code below reads only the
						// fallback reply.
						response_doc.LoadXml( apiResponse );
					}

				}
			}

			// If the reply has no asups element, an empty table is returned.
			var asups = response_doc.SelectSingleNode( "//asups" );
			var results = new AsupSearchResults.FoundAsupDataTable();
			if ( asups != null ) {

				foreach ( XmlNode asup in asups.SelectNodes( "asup" ) ) {

					var row = results.NewFoundAsupRow();
					// The ID and serial are joined with no separator. For example, "12" and "345"
					// give "12345".
					row.SYS_ID = sys_id + sys_serial_no;
					FillFoundAsupRowFromSearchResultAsupNode( row, asup );

					if ( filter == null ) {
						try {
							// When a row breaks one of the table's constraints, the exception is
							// swallowed and the row is skipped.
							results.Rows.Add( row );
						} catch ( ConstraintException ) {
						}
						continue;
					}

					// The filter sees the fully filled row, including its SYS_ID.
					if ( filter( row ) ) {
						try {
							results.Rows.Add( row );
						} catch ( ConstraintException ) {
						}
					}

				}
			}

			return results;
		}

		private static AsupSearchResults.FoundAsupRow FillFoundAsupRowFromSearchResultAsupNode( 
			AsupSearchResults.FoundAsupRow row, XmlNode asup ) {

			// Each field is read from the first child element with the given name.
			row.Date = ParseAsupDate( asup.SelectNodes( "asup_gen_date" ).Item( 0 ).InnerText );
			row.Subject = asup.SelectNodes( "asup_subject" ).Item( 0 ).InnerText;
			row.AsupIdentifier = asup.SelectNodes( "asup_id" ).Item( 0 ).InnerText;
			row.AsupBrowseUrl = asup.SelectNodes( "asup_object_list" ).Item( 0 ).InnerText;
			row.AsupFetchUrl = asup.SelectNodes( "asup_content_list" ).Item( 0 ).InnerText;

			return row;
		}

		private static DateTime ParseAsupDate( string asupFormatDate ) {
			// Only the text before the first "T" is kept, and it must match yyyy-MM-dd exactly.
			// The time of day is discarded.
			asupFormatDate = asupFormatDate.Substring( 0, asupFormatDate.IndexOf( "T" ) );
			DateTime retval;
			if ( !DateTime.TryParseExact( asupFormatDate, "yyyy-MM-dd",
				null, System.Globalization.DateTimeStyles.AssumeLocal, out retval ) ) {
				// A date that cannot be parsed gets this fixed fallback value instead of causing
				// an exception.
				retval = new DateTime( 1900, 1, 1 );
			}

			return retval;
		}

	}
}
