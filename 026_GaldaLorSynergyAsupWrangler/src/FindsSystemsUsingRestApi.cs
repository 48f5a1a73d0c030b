/*
 * Searches for storage systems through a REST API and yields each match as a dictionary of text
 * fields. Search splits the query into entries, builds a fresh list of SearchRunner objects for
 * each entry from its type or text prefix, and tries them in order until one returns results. Each
 * runner may rewrite the query text, such as changing its case or zero-padding it, before calling
 * back into PerformSpecificSystemSearch. That method fetches the response through RawApiRequestor,
 * loads it into the shared result holder and converts each node. All of this is lazy and runs only
 * while the caller enumerates.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using GaldaLor.Synergy.Core.ModelSupport.Json;

namespace GaldaLor.Synergy.Asup.Wrangler
{
	public class FindsSystemsUsingRestApi : WantsToKnowWhetherToCancel, IFindSystems, IHaveASettableMessenger
	{
		/// <summary>
		/// Result holder that every PerformSpecificSystemSearch call reloads from its response
		/// before reading SearchResults.
		/// </summary>
		private FttpAsupSearchResult fttpAsupSearchResult;
		/// <summary>
		/// One search attempt: an API field name, used only in the progress message, plus an
		/// optional rewrite of the query text.
		/// </summary>
		public class SearchRunner
		{
            private FindsSystemsUsingRestApi parent;
            private string apisec;
            public string ApiSpec
            {
                get{ return apisec; }
                set{ apisec = value; }
            }

            public SearchRunner(FindsSystemsUsingRestApi parent, string apiSpec)
            {
                this.parent = parent;
                ApiSpec = apiSpec;
            }
            public Func<string, string> Mutator { get; set; }

            /// <summary>
            /// The Mutator's output is used only when a mutator is set and returns non-null,
            /// otherwise the query is sent unchanged. The parent makes no request until this is
            /// enumerated.
            /// </summary>
            public IEnumerable<Dictionary<string, string>> GetResults(string query)
			{
				var finalQuery = query;
                if ((Mutator != null)&&(Mutator(query) != null))
                {
                    finalQuery = Mutator(query);
                }
				foreach (var foundMatch in parent.PerformSpecificSystemSearch(finalQuery))
				{
					yield return foundMatch;
				}
			}
		}
		/// <summary>
		/// Filled by CreateSearchRunners and read by Search. Its order is the order in which the
		/// spellings are tried.
		/// </summary>
		private List<SearchRunner> searchRunners = new List<SearchRunner>();
		public FindsSystemsUsingRestApi()
		{
            fttpAsupSearchResult = new FttpAsupSearchResult();
            RawApiRequestor = new MakesRawRequestsToTheAsupRestApi();
		}
		/// <summary>
		/// The caller supplies the result holder, which every search here then reuses.
		/// </summary>
		public FindsSystemsUsingRestApi(FttpAsupSearchResult fttpAsupSearchResult)
		{
			this.fttpAsupSearchResult = fttpAsupSearchResult;
			RawApiRequestor = new MakesRawRequestsToTheAsupRestApi();
		}
		/// <summary>
		/// Every request goes through this, so replacing it after construction changes where all
		/// searches are sent.
		/// </summary>
		public IMakeRawRequestsToTheAsupRestApi RawApiRequestor { get; set; }
        public Action<string> Messenger { get; set; }
        public IEnumerable<Dictionary<string, string>> Search(string query)
        {
            // An empty query type means free-form text, where a prefix such as "name:" can pick
            // the field.
            return Search(query, string.Empty);
        }
        public IEnumerable<Dictionary<string, string>> Search(string query, string querytype)
        {
            // The query type selects the split: "Multiple" takes ';'-separated "type:value"
            // entries, "SavedSerials" takes ';'-separated serials, and any other type applies to
            // the whole query.
            string[] queries;
            string tquery = string.Empty;
            string tquerytype = string.Empty;
            string[] qtSplits;

            if (querytype == "Multiple")
            {
                queries = query.Split(';');
            }
            else if (querytype == "SavedSerials")
            {
                // For example, "A;B" becomes "sys_serial_no:A" and "sys_serial_no:B", which the
                // loop below splits back into type and value.
                queries = query.Split(';');
                int i;
                for (i = 0; i < queries.Length; i = i + 1)
                {
                    queries[i] = "sys_serial_no:" + queries[i];
                }
            }
            else
            {
                // For example, type "hostname" and query "foo" give "hostname:foo". With an empty
                // type the whole query is kept as the text, so CreateSearchRunners can read its
                // prefix.
                queries = new string[] { querytype + ":" + query };
                if (querytype == string.Empty)
                {
                    tquery = query;
                    tquerytype = string.Empty;
                }
            }
            foreach (string sq in queries)
            {
                qtSplits = sq.Split(':');
                if (querytype != string.Empty)
                {
                    // The part before the first colon is the type and the part after it is the
                    // value.
                    tquery = qtSplits[1];
                    tquerytype = qtSplits[0];
                }
                // searchRunners is rebuilt for each entry, so only this entry's runners are tried.
                searchRunners.Clear();
                // Returns the query with any recognised prefix removed, and this stripped text is
                // what the runners send.
                tquery = CreateSearchRunners(tquery, tquerytype);
                bool foundForEntry = false;
                foreach (var searchRunner in searchRunners)
                {
                    // Stops at the first runner once this entry has found any result, so later
                    // spellings are skipped.
                    if (WeShouldCancel() || foundForEntry)
                    {
                        break;
                    }
                    SendMessage("Searching for {0} by {1}...", tquery, searchRunner.ApiSpec);
                    foreach (var foundMatch in searchRunner.GetResults(tquery))
                    {
                        foundForEntry = true;
                        yield return foundMatch;
                    }
                }
            }
            yield break;
        }
		private string CreateSearchRunners(string query, string querytype)
		{
            // With no type given, the default candidates are serial, hostname and system_id. The
            // two empty slots fall to the switch default and add nothing.
            string[] querytypes = { "sys_serial_no", "hostname", "system_id", string.Empty, string.Empty };
            string actualquerytype = querytype;
            if (actualquerytype != string.Empty)
            {
                querytypes[3] = "cluster";
                querytypes[4] = "sys_domain";
            }
            // A matching prefix narrows the candidates to one field and strips the prefix from the
            // captured query. Later checks run against the stripped text.
            Action<string, string> testquery = delegate(string prefix, string matchingQueryType)
            {
                if (query.StartsWith(prefix))
                {
                    querytypes = new string[] { matchingQueryType };
                    query = query.Substring(prefix.Length);
                }
            };
            testquery("system_id:","system_id");
            testquery("name:","hostname");
            testquery("serial:","sys_serial_no");
            // With a named type these checks only strip text, because the runners come from the
            // named type below.
            if (actualquerytype != string.Empty)
            {
                testquery("cluster:","cluster");
                testquery("domain:","sys_domain");
            }
            if (actualquerytype == string.Empty)
            {
                FilterSearchRunners(querytypes);
            }
            else
            {
                AddFilterSearchRunners(actualquerytype);
            }
            return query;
		}
        private void FilterSearchRunners(string[] querytypes)
        {
            foreach (var q in querytypes)
            {
                AddFilterSearchRunners(q);
            }
        }
        private void AddFilterSearchRunners(string querytype)
        {
            // Case variants are tried as typed, then lowercase, then uppercase. For example, "Foo"
            // is sent as "Foo", "foo" and "FOO" until one returns a match.
            switch (querytype)
            {
                case "sys_serial_no": AddSearchRunner("sys_serial_no", null); break;
                case "hostname":
                    AddSearchRunner("hostname", null);
                    AddSearchRunner("hostname", LowercaseString);
                    AddSearchRunner("hostname", UppercaseString);
                    break;
                // A system ID is tried as typed first, and then zero-padded.
                case "system_id": AddSearchRunner("system_id", null);
                                  AddSearchRunner("system_id", PaddingLeftWithZeroStringIfSystemId); break;
                case "cluster":
                    AddSearchRunner("cluster_name", null);
                    AddSearchRunner("cluster_name", LowercaseString);
                    AddSearchRunner("cluster_name", UppercaseString);
                    AddSearchRunner("cluster_identifier", null);
                    break;
                case "sys_domain":
                    AddSearchRunner("sys_domain", null);
                    AddSearchRunner("sys_domain", LowercaseString);
                    AddSearchRunner("sys_domain", UppercaseString);
                    break;
                default:
                    break;
            }
        }

        private void AddSearchRunner(string apiSpec, Func<string, string> mutator)
        {
            searchRunners.Add(new SearchRunner(this,apiSpec) {Mutator = mutator});
        }

        private static string UppercaseString(string inputString)
        {
            return inputString.ToUpper();
        }
        
        private static string LowercaseString(string inputString)
        {
            return inputString.ToLower();
        }
		
        /// <summary>
        /// Only text that starts with a digit is padded. For example, "12345" becomes "0000012345",
        /// while text already ten or more characters long is left as it is.
        /// </summary>
        private static string PaddingLeftWithZeroStringIfSystemId(string inputString)
        {
            var systemIdRegex = new Regex("^([0-9]+)");
            if (systemIdRegex.Match(inputString).Success)
            {
                return inputString.PadLeft(10, '0');
            }
            return inputString;
        }
        /// <summary>
        /// With no Messenger set, the message is dropped.
        /// </summary>
        protected void SendMessage(string message)
        {
            if (Messenger != null)
            {
            	Messenger(message);
            }
        }
        protected void SendMessage(string fmt, params object[] args)
        {
            SendMessage(string.Format(fmt, args));
        }

		/// <summary>
		/// Makes one request and yields one dictionary for each node found in the response.
		/// </summary>
		internal IEnumerable<Dictionary<string, string>> PerformSpecificSystemSearch(string query)
        {
            string response = string.Empty;
                response = MakeRawSearchForSystemsApiRequest(query);
			fttpAsupSearchResult.LoadStateFromJsonObject(ConvertStringToJsonObject(response), null);
			
			foreach (var asupDetail in fttpAsupSearchResult.SearchResults)
			{
				yield return ConvertFoundSystemDetailsToDictionary(asupDetail);
			}
		}

		private Dictionary<string, string> ConvertFoundSystemDetailsToDictionary(AsupNodeDetail asupDetail)
		{
			var result = new Dictionary<string, string>();
			result["HostName"] = asupDetail.HostName;
			result["SerialNumber"] = asupDetail.SystemSerialNumber;
			result["Domain"] = asupDetail.SystemDomain;
			result["SYSTEM_ID"] = asupDetail.SystemId;
			result["TopDomain"] = asupDetail.SystemTopDomain;
			result["Model"] = asupDetail.SystemModel;
			result["OS"] = asupDetail.SystemVersion;
			result["Client"] = string.Empty;
			// Joins the two values with no separator, so system ID "123" and serial "ABC" give
			// "123ABC".
			result["SYS_ID"] = result["SYSTEM_ID"] + result["SerialNumber"];
			result["Partner"] = "False";
			if (!string.IsNullOrEmpty(asupDetail.PartnerSystemId))
				result["Partner"] = "True";
			return result;
		}
		
		private string MakeRawSearchForSystemsApiRequest(string query)
		{
            // Produces a path such as "find/foo", which GetRawResponse appends to the base URL.
            return RawApiRequestor.GetRawResponse("{0}/{1}", "find", query);
		}

        private JsonObject ConvertStringToJsonObject(string content)
        {
            // Assumes the response is a JSON object, so any other top-level value fails the cast.
            var result = ((JsonObject)SimpleJson.DeserializeObject(content));
            return result;
        }
	}
}
