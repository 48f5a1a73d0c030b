namespace GaldaLor.Synergy.Model.Things.Json.Helpers {

using GaldaLor.Synergy.Core.ModelSupport.Json;
using static GaldaLor.Synergy.Data.DM;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

//
// This static class provides a collection of useful functions for generating JSON for StorageSystem
// via the StorageSystemOutputter class. Allows these helper methods to be reused by other outputter classes
// such as KnowledgeBaseOutputter
//
public static class StorageSystemJsonHelper {
   /// <summary>
   /// Falls back to the imported model name when no platform is bound.
   /// </summary>
   public static string GetShortPlatformNameForJson ( this StorageSystem system ) {
      return ( system.BoundPlatformIfKnown == null ) ? system.ImportedModel :
            system.BoundPlatformIfKnown.PlatformModelRow.PlatformName;
   }

   /// <summary>
   /// Same fallback as the short name, but a bound platform returns its full model string.
   /// </summary>
   public static string GetFullPlatformNameForJson ( this StorageSystem system ) {
      return ( system.BoundPlatformIfKnown == null ) ? system.ImportedModel :
              system.BoundPlatformIfKnown.PlatformModel;
   }

   public static JsonObject GenerateBillOfMaterials ( this StorageSystem system, IJsonPopulationSettings settings ) {
      JsonObject json = new JsonObject();
      JsonObject systemData = new JsonObject();
      // A null settings object always yields the keyed object form; only the BomPackaging3_1 mode
      // produces the array form.
      bool outputAsArray = (settings == null) ? false : settings.TargetOutputMode == OutputMode.BomPackaging3_1;

      SavePlatformInformationToJsonObject ( system, systemData );
      json["system"] = systemData;
      json["cards"] = CreateBillOfMaterialsSummaryForCardsInStorageSystem ( system );
      json["shelves"] = CreateBillOfMaterialsSummaryForShelvesAndDrivesInStorageSystem ( system );
      json["bridges"] = CreateBillOfMaterialsSummaryForBridgesInStorageSystem ( system );
      // Switches are reported only for fabric MetroCluster systems; otherwise the key is never
      // written.
      if ( system.IsFabricMetroCluster ) {
         json["switches"] = CreateBillOfMaterialsSummaryForSwitchesInStorageSystem ( system );
      }
      json["licenses"] = CreateBillOfMaterialsSummaryForLicensesInStorageSystem ( system );

      //
      // Normalize the format of the bill of materials JSON to suit special users/tools.
      // BomPackaging 3.1 requires the JSON be an array with a single top-level element that represents the BOM.
      // Our implementation uses 'system' as the top-level element, we need to force it to '_stab_use_this_array'.
      // JsonObject has a sort order that optimizes the JSON for human viewing. For annother tool to work we need
      // to narrow it down to only 'system', 'cards', 'shelves', etc so that the sort order does not matter.
      //
      if ( outputAsArray ) {
         JsonArray json2 = new JsonArray();
         // The array keeps only the values in key enumeration order, with no names. Consumers see
         // elements by position, so "switches" is present only for fabric MetroCluster systems,
         // and every element after it shifts position when it is absent.
         foreach ( var key in json.Keys ) {
            json2.Add ( json[key] );
         }
         // Clearing first leaves the wrapper key as the only member of the returned object.
         json.Clear ();
         json["_stab_use_this_array"] = json2;
      }
      //
      return json;
   }

   //
   // Saves information describing the platform of a given system to a target JSON object.
   //
   public static void SavePlatformInformationToJsonObject ( StorageSystem system, JsonObject target ) {
      string platformFriendlyName = system.GetShortPlatformNameForJson ();
      string realPlatformName = system.GetFullPlatformNameForJson ();
      target["system_model"] = platformFriendlyName;
      target["_model"] = realPlatformName;
      target["configuration"] = GetConfigurationForJson ( system );
      target["version"] = GetShortOntapVersionForJson ( system );
      // Stored as lowercase text, "true" or "false", not as a JSON boolean.
      target["is_clustered"] = system.IsCMode.ToString ().ToLower ();
      target["names"] = system.StorageSystemName;
      // Systems without a cluster get an empty description, not null.
      target["description"] = ( system.Cluster == null ) ? string.Empty : system.Cluster.Name;
   }

   //
   // Gets only the 'major.minor' portion of the platform's firmware version, e.g. 8.0, 8.1, etc.
   //
   private static string GetShortOntapVersionForJson ( StorageSystem system ) {
      if ( system.BoundPlatformIfKnown == null ) {
         // Only the first space-separated token is kept, so "8.1 RC2" becomes "8.1". A missing
         // imported version gives null rather than an empty string.
         return string.IsNullOrEmpty ( system.ImportedOperatingSystemVersion ) ? null : system.ImportedOperatingSystemVersion.Split ( ' ' )[0];
      }
      // A bound platform always takes its version from the platform, ignoring the imported
      // version.
      return system.BoundPlatformIfKnown.Version.Split ( ' ' )[0];
   }

   //
   // Gets the configuration variant for the platform, e.g 'SAN', 'NAS', 'Unified', etc.
   //
   private static string GetConfigurationForJson ( StorageSystem system ) {
      // "Unknown" is returned whenever no platform is bound, even if an imported model exists.
      return ( system.BoundPlatformIfKnown == null ) ? "Unknown" : system.BoundPlatformIfKnown.PlatformModelRow.ConfigTypeName;
   }

   //
   // Collects information about all of the cards in a target system.
   //
   private static JsonArray CreateBillOfMaterialsSummaryForCardsInStorageSystem ( StorageSystem system ) {
      List<dynamic> cardsDetected = new List<dynamic> ();

      // Gather all the cards found on any controller in the HA pair
      foreach ( Controller cur_controller in system.Controllers ) {
         foreach ( Card curCard in cur_controller.Cards ) {
            // Cards in slot 0 are never listed in the bill of materials.
            if ( curCard.Slot != 0 ) {
               cardsDetected.Add ( new { model = curCard.PartNumberMask, description = curCard.Description } );
            }
         }
      }

      JsonArray jsonCardsArray = new JsonArray ();
      // Anonymous types compare by value, so Distinct keys on both model and description. The
      // count matches on both as well.
      foreach ( dynamic distinctCard in cardsDetected.Distinct () ) {
         /*
          * {
          *    'count' : 2,
          *    'card_model' : 'X1027A-R6',
          *    'description' : '4-Port Fibre Channel Card'
          * }
          */
         JsonObject jsonCard = new JsonObject () {
            ["count"] = cardsDetected.Where ( crd => crd.Equals ( distinctCard ) ).Count (),
            ["card_model"] = distinctCard.model,
            ["description"] = distinctCard.description
         };
         jsonCardsArray.Add ( jsonCard );
      }

      return jsonCardsArray;
   }

   private static JsonArray CreateBillOfMaterialsSummaryForShelvesAndDrivesInStorageSystem ( StorageSystem system ) {
      // Shelves are merged when their full description strings match, so two shelves count as the
      // same only when the model and the whole drive mix agree. Groups are emitted smallest first.
      IEnumerable<JsonObject> results = system.Shelves.Select ( CreateBillOfMaterialsSummaryForGivenShelf )
         .GroupBy ( spec => spec["description"] )
         .OrderBy ( group => group.Count () )
         .Select ( ( group ) => {
            JsonObject groupSpec = new JsonObject ();
            groupSpec["count"] = group.Count ();
            JsonObject first = group.First ();
            // The count is set before the copy, so the shelf keys are added after it. Every key
            // except "description" comes from the first shelf only, including "_isembedded", which
            // can differ between shelves in the group.
            first.Keys.ToList ().ForEach ( k => groupSpec[k] = first[k] );
            return groupSpec;
         } );
      JsonArray jsonShelfArray = new JsonArray ();
      results.ToList ().ForEach ( jsonShelfArray.Add );
      return jsonShelfArray;
   }

   public static JsonObject CreateBillOfMaterialsSummaryForGivenShelf ( Shelf shelf ) {
      JsonObject shelfSummary = new JsonObject ();
      String modelName = ( shelf.ShelfModelIfKnown == null ) ? null : shelf.ShelfModelIfKnown.ShelfName;
      // When the shelf model is unknown, the description starts with " with".
      StringBuilder description = new StringBuilder ( string.Format ( "{0} with", modelName ) );
      DetermineShelfDriveAndDescription ( shelf, shelfSummary, description );
      shelfSummary["shelf_model"] = modelName;
      shelfSummary["_isembedded"] = shelf.IsEmbedded;
      shelfSummary["description"] = description.ToString ();
      return shelfSummary;
   }

   private static void DetermineShelfDriveAndDescription ( Shelf shelf, JsonObject shelfSummary, StringBuilder description ) {
      // Drive groups are ordered by ascending drive count, then by part number, with unknown
      // models sorting as an empty part number. "drive1" is therefore always the smallest group,
      // and the numbering is stable for equal-sized groups.
      IOrderedEnumerable<IGrouping<DriveRow, PhysicalDrive>> group = shelf.Drives
                                                     .GroupBy ( d => d.PhysicalModelIfKnown )
                                                     .OrderBy ( g => g.Count () )
                                                     .ThenBy ( g => ( g.Key == null ) ? string.Empty : ( g.Key.PartNumber ) );
      int i = 0;
      foreach ( var x in group ) {
         // Keys are numbered per group, so two groups give drive1count/drive1model/drive1rawgb and
         // drive2count/drive2model/drive2rawgb.
         String driveCount = string.Format ( "drive{0}", ++i );
         String driveCountKey = string.Format ( "{0}count", driveCount );
         String driveModelKey = string.Format ( "{0}model", driveCount );
         String driveRawGbKey = string.Format ( "{0}rawgb", driveCount );
         int count = x.Count ();
         string model = ( x.Key == null ) ? null : x.Key.PartNumber;
         // The cast truncates fractional marketing capacity, and unknown drives report 0 GB.
         int rawGb = ( x.Key == null ) ? 0 : (int)x.Key.MarketingCapacity_GB;

         shelfSummary[driveCountKey] = count;
         shelfSummary[driveModelKey] = model;
         shelfSummary[driveRawGbKey] = rawGb;

         //
         // For human readable description string in toString()
         //
         string possibleSpace = ( i == 1 ) ? " " : " and ";
         // For 24 drives of model M1 at 900 GB, the first group appends " 24x M1 (900GB)".
         String subPartDescriptionString = string.Format ( "{0}{1}x {2} ({3}GB)", possibleSpace, count, model != null ? model : "unknown", rawGb );
         description.Append ( subPartDescriptionString );
      }
   }

   /// <summary>
   /// Sets the value only when the key is absent or holds null or an empty string; any other
   /// existing value is kept.
   /// </summary>
   public static void AddOrUpdateJsonKeyInObject ( this JsonObject json, string key, Object valueIfEmpty ) {
      if ( json.ContainsKey ( key ) ) {
         if ( json[key] == null || json[key].Equals ( string.Empty ) ) {
            json[key] = valueIfEmpty;
         }
      } else {
         json.Add ( key, valueIfEmpty );
      }
   }

   private static JsonArray CreateBillOfMaterialsSummaryForBridgesInStorageSystem ( StorageSystem system ) {
      List<dynamic> bridgesDetected = new List<dynamic> ();

      // Gather all bridges
      foreach ( Bridge curBridge in system.Bridges ) {
         bridgesDetected.Add (
                  new {
                     description = curBridge.SwitchModelIfKnown?.PartDescription,
                     manufacturer = curBridge.SwitchModelIfKnown?.Manufacturer,
                     model = curBridge.SwitchModelIfKnown?.SDS_ModelName
                  }
            );
      }

      JsonArray jsonBridgesArray = new JsonArray ();
      foreach ( dynamic distinctBridge in bridgesDetected.Distinct () ) {
         JsonObject jsonBridge = new JsonObject () {
            ["count"] = bridgesDetected.Where ( crd => crd.Equals ( distinctBridge ) ).Count (),
            ["manufacturer"] = distinctBridge.manufacturer,
            ["bridge_model"] = distinctBridge.model,
         };
         jsonBridgesArray.Add ( jsonBridge );
      }

      return jsonBridgesArray;
   }

   private static JsonArray CreateBillOfMaterialsSummaryForLicensesInStorageSystem ( StorageSystem system ) {
      JsonArray jsonLicensesArray = new JsonArray ();

      // For every controller found for this HA pair
      foreach ( Controller cur_controller in system.Controllers ) {
         // Check to see if there are any pasted of detected options on this controller
         JsonObject license = new JsonObject ();

         //
         // Convert the OptionDictionary into a string, which is what will be stored, for serialization.
         // I feel this is cleanest as it maintains the JSON structure we specified originally.
         //
         String convertedLicenses = ConvertOptionDictionaryToString ( cur_controller.Licenses );

         // Controllers without licenses are left out entirely, so the array can be shorter than
         // the controller list or empty.
         if ( convertedLicenses.Length > 0 ) {
            license["controller_name"] = cur_controller.Name;
            license["controller_software_licenses"] = convertedLicenses;
            jsonLicensesArray.Add ( license );
         }
      }

      return jsonLicensesArray;
   }

   private static JsonArray CreateBillOfMaterialsSummaryForSwitchesInStorageSystem ( StorageSystem system ) {
      List<dynamic> switchesDetected = new List<dynamic> ();

      // Gather all switches
      foreach ( Switch curSwitch in system.Switches ) {
         switchesDetected.Add (
                   new {
                      description = curSwitch.SwitchModel.PartDescription,
                      manufacturer = curSwitch.Manufacturer,
                      model = curSwitch.SDSModelName,
                      type = curSwitch.Type
                   }
            );
      }

      JsonArray jsonSwitchesArray = new JsonArray ();
      foreach ( dynamic distinctSwitch in switchesDetected.Distinct () ) {
         JsonObject jsonSwitch = new JsonObject ();
         // Switches are counted by part description only.
         jsonSwitch["count"] = switchesDetected.Where ( crd => crd.description == distinctSwitch.description ).Count ();
         jsonSwitch["manufacturer"] = distinctSwitch.manufacturer;
         jsonSwitch["switch_model"] = distinctSwitch.model;
         jsonSwitch["type"] = distinctSwitch.type;

         jsonSwitchesArray.Add ( jsonSwitch );
      }

      return jsonSwitchesArray;
   }

   private static string ConvertOptionDictionaryToString ( OptionDictionary options ) {
      StringBuilder sbuilder = new StringBuilder ();
      int i = 0;
      // Entries are joined as "key:value" separated by "; ", e.g. "a:1; b:2". An empty dictionary
      // gives an empty string.
      foreach ( String key in options.Keys ) {
         sbuilder.Append ( string.Format (
            "{0}{1}:{2}",
            i > 0 ? "; " : string.Empty,
            key,
            options[key] ) );
         ++i;
      }

      return sbuilder.ToString ();

   }
}
}
