/*
 * Fills and writes the in-memory section cache from JSON keyed by the last path segment of the
 * fetch URL.
 */
using GaldaLor.Synergy.Core.ModelSupport.Json;
using System;
using System.ComponentModel;

namespace GaldaLor.Synergy.Asup.Wrangler
{
  public partial class LoadsAsupSectionsFromIntranetRepository: Component, ILoadAsupSections
  {
    private string loadedFetchURL;

    public void LoadStateFromJsonObject( JsonObject json, IJsonPopulationSettings settings )
    {
      // A cache already filled for the same URL is kept, so a repeated load of the same asup skips
      // re-parsing.
      if ( asupSectionContent.Count > 0 && loadedFetchURL == asupFetchURL )
      {
        return;
      }

      asupSectionContent.Clear( );
      loadedFetchURL = asupFetchURL;

      var loads = asupFetchURL;

      // LastIndexOf gives -1 when there is no slash, so the whole URL becomes the key; for
      // "a/b/abc" the key is "abc".
      var obtainedVariable = loads.Substring( loads.LastIndexOf( "/" ) + 1 );

      var asupsection = json[obtainedVariable] as JsonObject;

      foreach ( var asup in asupsection )
      {
        asupSectionContent.Add( asup.Key.ToString( ), asup.Value.ToString( ) );
      }
    }

    /// <summary>
    /// Writes the loaded sections back in the form they were read: under the last segment of the
    /// fetch URL.
    /// </summary>
    public void SaveStateToJsonObject( JsonObject json, IJsonPopulationSettings settings )
    {
      var sections = new JsonObject( );
      foreach ( var section in asupSectionContent )
      {
        sections[ section.Key ] = section.Value;
      }
      json[ asupFetchURL.Substring( asupFetchURL.LastIndexOf( "/" ) + 1 ) ] = sections;
    }
  }
}
