/*
 * Loads an asup's sections synchronously: Load decides which sections are wanted, hands that to
 * the filter options, then builds a result set containing the asup, its system and query rows, and
 * one section row per name. Section text comes from the cache filled by LoadStateFromJsonObject
 * from a download of the fetch URL. Progress events fire per wanted section, and a cancellation
 * callback is polled before each one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using GaldaLor.Synergy.Asup.Fetch;
using GaldaLor.Synergy.Core.ModelSupport.Json;

namespace GaldaLor.Synergy.Asup.Wrangler
{
  public partial class LoadsAsupSectionsFromIntranetRepository : Component, ILoadAsupSections
  {

    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)]
    public IDownloadStrings StringDownloader { get; set; }

    public void Load(AsupSearchResults.FoundAsupRow asup, AsupSectionFilterOptions filterOptions)
    {
      // Sections already present with contents are marked unwanted; with no section rows, the
      // repository index decides the names.
      var section_wantage = DetermineInitialSectionWantage( asup);

      DeterminesWhichAsupSectionsToLoad.ReviseSectionWantageBySectionLoadOptions( filterOptions, section_wantage);

      var results = LoadWantedAsupSectionsSync ( asup, section_wantage);

      OnCompletionReport( new LoadCompletedEventArgs("Section loading complete.", results));
    }

    ///<summary>
    /// Find the sections available for this ASUP within the
    /// repository.
    ///</summary>
    private IEnumerable<string> FindAsupSections( string asupBaseUrl)
    {
      // This is an iterator, so the download and cache fill run only when the caller starts
      // enumerating.
      var buffer = StringDownloader.DownloadString( asupBaseUrl);

      // Set before parsing because LoadStateFromJsonObject reads the key and its cache check from
      // this field.
      asupFetchURL = asupBaseUrl;

      this.LoadStateFromJsonObject( (JsonObject)SimpleJson.DeserializeObject(buffer), null );
        
      foreach ( var section in asupSectionContent ) {
        yield return section.Key;
      }
    }

    internal Dictionary<string, bool> DetermineInitialSectionWantage(AsupSearchResults.FoundAsupRow asup)
    {
      var section_wantage = new Dictionary<string, bool>();

      foreach (var sectionRow in asup.GetAsupSectionRows())
      {
        // For example a row with null Contents maps to true, a row with text to false.
        section_wantage[sectionRow.Section] = (null == sectionRow.Contents);
      }

      if (0 == section_wantage.Count)
      {
        OnProgressReport( new ProgressReportedEventArgs {
          Maximum = 10,
          Minimum = 0,
          Value = 0,
          PartialResults = null,
          Message = "Fetching AutoSupport index..."
        } );

        foreach (var name in FindAsupSections(MakeFetchUrl(asup.AsupIdentifier)))
        {
          if (!section_wantage.ContainsKey(name))
          {
            section_wantage[name] = true;
          }
        }
      }

      return section_wantage;
    }

    internal AsupSearchResults LoadWantedAsupSectionsSync( AsupSearchResults.FoundAsupRow asup, Dictionary<string, bool> sectionWantage )
    {
      var sectionIndex = 1;
      // Counts only wanted sections; this is the progress total.
      var sectionCount = sectionWantage.Where( pair => pair.Value).Count( );

      var results = new AsupSearchResults {EnforceConstraints = true};
      
      if ( null != asup && null != asup.FoundSystemRow) 
      {
        if ( null != asup.FoundSystemRow.QueryRow ) 
        {
          results.SearchQuery.ImportRow( asup.FoundSystemRow.QueryRow );
        }

        results.FoundSystem.ImportRow( asup.FoundSystemRow );
      }
      results.FoundAsup.ImportRow( asup );
      var asupIdentifier = asup.AsupIdentifier;

      asupFetchURL = MakeFetchUrl( asup.AsupIdentifier );

      string buffer;

      buffer = StringDownloader.DownloadString( asupFetchURL );

      var load = (JsonObject)SimpleJson.DeserializeObject( buffer );
      // If FindAsupSections already filled the cache for this same URL, this call returns at once.
      this.LoadStateFromJsonObject( load,null );

      var sectionNames = DetermineSectionLoadOrder( sectionWantage);

      foreach (string name in sectionNames)
      {
        var wantSection = sectionWantage[ name];

        // Polled before each section; since nothing in this class clears CancellationPending,
        // every later section is also treated as unwanted.
        CancelIfCallbackTellsUsTo( );

        if ( CancellationPending )
        {
          wantSection = false;
        }

        if ( wantSection)
        {
          var verb = wantSection
              ? "Loading"
              : "Skipping";

          // The shown total is sectionCount. For example, with 5 wanted the third reads
          // "Loading: X (3/5)".
          var message = string.Format( "{3}: {0} ({1}/{2})", name, sectionIndex, sectionCount, verb);
          OnProgressReport( new ProgressReportedEventArgs {Message = message,
                                                           Minimum = 0,
                                                           Value = sectionIndex,
                                                           Maximum = sectionCount,
                                                           PartialResults = results});
          ++sectionIndex;
        }

        // A row is added for every name, wanted or not, with text from the cache or an empty
        // string if the index lacked that name.
        var sectionRow = results.AsupSection.NewAsupSectionRow( );

        sectionRow.AsupIdentifier = asupIdentifier;
        sectionRow.Section = name;
        // For an identifier X and section DF this is "X:DF".
        sectionRow.SectionIdentifier = string.Format( "{0}:{1}", asupIdentifier, name);
        sectionRow.Contents = asupSectionContent.ContainsKey( name) ? asupSectionContent[ name] : string.Empty;

        results.AsupSection.AddAsupSectionRow( sectionRow);
      }

      return results;
    }

    /// <summary>
    /// This order better be determined by who knows which section schemas are
    /// dependent on other section schemas. e.g., "Distributor.Size" needs the data
    /// in "SYSCONFIG-R", so the HBA parser needs the sections in the correct order!
    /// </summary>
    static List<string> DetermineSectionLoadOrder(Dictionary<string, bool> section_wantage)
    {
      // Works on a copy so the caller's dictionary keeps all its entries.
      var reduced = new Dictionary<string, bool>(section_wantage);

      var query_order = new List<string>();

      var ORDER_SENSITIVE_SECTIONS = new string[]
      {
        "SYSCONFIG-A", "SYSCONFIG-R", "SYSCONFIG-M", "SYSCONFIG-D",
        "ENVIRONMENT", "asup_info"
      };

      // Order-sensitive names come first in array order, then the rest as the dictionary yields
      // them; for {DF, SYSCONFIG-R, ENVIRONMENT} the result is SYSCONFIG-R, ENVIRONMENT, DF.
      foreach (var name in ORDER_SENSITIVE_SECTIONS)
      {
        if (reduced.ContainsKey(name))
        {
          reduced.Remove(name);
          query_order.Add(name);
        }
      }

      foreach (var name in reduced.Keys)
      {
        query_order.Add(name);
      }

      return query_order;
    }

    private string MakeFetchUrl( string asupID )
    {
      // Yields base URL, "fetch" and the identifier joined by slashes, so its last segment is the
      // identifier used as the JSON key.
      return string.Format( "{0}/{1}/{2}", new MakesRawRequestsToTheAsupRestApi( ).AsupRestApiBaseUrl, "fetch", asupID );
    }

  }
}
