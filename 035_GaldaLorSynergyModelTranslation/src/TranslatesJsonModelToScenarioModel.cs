/*
 * Turns a JSON description of one or more HA groups into storage systems inside a ScenarioModel.
 * The raw string is parsed into a JObject, and each element of the HA group array becomes a
 * MinimalModel: system model, OS version, spares level, root-aggregate flag, and shelves with
 * drives and cards taken from the BOM. Each MinimalModel then drives a fresh StorageSystemBuilder.
 * The steps run in this order: spares policy, embedded shelves, external shelves, requested cards,
 * stacks, port-driven cards, and aggregates last. Two-part model and version fields are resolved
 * by scanning data manager tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Spares;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GaldaLor.Synergy.Model.Translation
{
  public class TranslatesJsonModelToScenarioModel
  {
    private class MinimalModel
    {
      public class Shelf
      {
        public int Count { get; set; }

        public string Model { get; set; }

        public bool IsInternal { get; set; }

        public Drive[] Drives { get; set; }

        public class Drive
        {
          public int Count { get; set; }
          public string Model { get; set; }
          public int RawGb { get; set; }
          public string Description { get; set; }
        }
      }

      public class Card
      {
        public int Count { get; set; }
        public string Model { get; set; }
        public string Description { get; set; }
      }

      public string SystemModelWithConfigSuffix { get; set; }
      public string OnTapVersionFriendly { get; set; }
      public bool NeedsDedicatedRootAggregate { get; set; }

      public SparesLevel SpareStrategy { get; set; }

      public Shelf[] Shelves { get; set; }
      
      public Card[] Cards { get; set; }      
    }

    /// <summary>
    /// Shared data manager used for the PlatformModel and OperatingSystemRelease table scans that
    /// resolve two-part model and version fields.
    /// </summary>
    private DM dm = LazyDataManagerLoader.DataManager;

    #region public methods

    /// <summary>
    /// When no store is supplied, a new SimpleStorageForModels backs the returned scenario model.
    /// All parsing and building is delegated to PopulateScenarioModelFromMinimumJsonSpecification.
    /// </summary>
    public ScenarioModel GenerateScenarioModelFromMinimumJsonSpecification(string json, IStoreObjectsForModels store = null)
    {
      var updatedStore = store ?? new SimpleStorageForModels();
      var sm = new ScenarioModel(updatedStore);

      PopulateScenarioModelFromMinimumJsonSpecification(json, sm);

      return sm;
    }

    /// <summary>
    /// Each HA group gets its own StorageSystemBuilder, so the builder created up front is replaced
    /// on the first iteration. Any parse, lookup or compatibility failure throws and stops
    /// processing of the remaining groups.
    /// </summary>
    public void PopulateScenarioModelFromMinimumJsonSpecification(string json, ScenarioModel scenarioModel)
    {
      var builder = new StorageSystemBuilder();
            
      var monolithicJsonObject = AttemptToParseAndLoadJsonObjectFromRawJsonString(json);

      MinimalModel[] models = ConvertRawJsonHaGroupsIntoMinimalModel(monolithicJsonObject[JsonModelConstants.HaGroupTopLevelElementName]);

      foreach (MinimalModel minmodel in models)
      {
        var compatabilityInformation = LoadCompatabilityInformationForMobileModel(minmodel.SystemModelWithConfigSuffix, minmodel.OnTapVersionFriendly);
        if (compatabilityInformation != null)
        {
          builder = new StorageSystemBuilder();
          var systemBuilder = builder.CreateSystem(scenarioModel, compatabilityInformation);
          // The spares policy is set on the new system before any shelves or drives are added.
          systemBuilder.StorageSystem.GetSystemSpecificPolicy<SpareDrivePolicy>().SparesLevel = minmodel.SpareStrategy;

          foreach (var internalShelf in minmodel.Shelves.Where(s => s.IsInternal).ToArray())
          {
            AddEmbeddedShelf(builder, compatabilityInformation, internalShelf);
          }

          var externalShelves = minmodel.Shelves.Where(s => !s.IsInternal).ToArray();
          AddShelvesToStorageSystem(builder, compatabilityInformation, externalShelves);
          // Requested cards are created before stacks are built and before the port handler runs,
          // so the handler sees them already present on the controllers.
          AddCardsToStorageSystem(builder.StorageSystem, minmodel.Cards);

          var stackBuilder = new StackBuilder(builder.StorageSystem);
          stackBuilder.BuildStacks();

          var portsHandler = new AddsCardsToSatisfyStackPortRequirements(builder.StorageSystem, true);
          portsHandler.BuildCardsWithPorts();

          // Aggregates come last because they need the drives added by the shelf steps; a system
          // without drives gets none.
          AddAggregatesToStorageSystem(systemBuilder.StorageSystem, minmodel.NeedsDedicatedRootAggregate);
        }
      }
    }

    #endregion

    #region jtoken conversion

    private MinimalModel[] ConvertRawJsonHaGroupsIntoMinimalModel(JToken hagroups)
    {
      var models = new List<MinimalModel>();

      // Only an array is accepted here. An empty array yields no models, so no systems are built.
      if (hagroups.Type != JTokenType.Array)
      {
        throw new ArgumentException("TranslatesJsonModelToScenarioModel: Could not convert json into model, the json provided requires systems to be an array.", "haGroupsToken");
      }

      foreach (var systemToken in hagroups)
      {
        models.Add(GetMinimalModelFromSystemDict(systemToken));
      }

      return models.ToArray();
    }

    /// <summary>
    /// Scalar settings come from the BOM's system object. Shelves and cards come from the BOM
    /// itself.
    /// </summary>
    private MinimalModel GetMinimalModelFromSystemDict(JToken sys)
    {
      var bomSystem = sys[JsonModelConstants.BomElementName][JsonModelConstants.SystemElementName] as JObject;

      var model = new MinimalModel()
      {
        SystemModelWithConfigSuffix = GetSystemModelWithConfigSuffix(bomSystem),
        OnTapVersionFriendly = GetVersionWithModeSuffix(bomSystem),
        NeedsDedicatedRootAggregate = DetermineIfDedicatedRootAggregatesAreNeededFromRequestOptions(bomSystem),
        SpareStrategy = DetermineSparesLevelFromRequestOptions(bomSystem)
      };

      PopulateMinimalModelUsingSystemBom(sys, model);

      return model;
    }

    /// <summary>
    /// A missing flag, or any text other than true/false in any letter case, counts as false.
    /// </summary>
    private bool DetermineIfDedicatedRootAggregatesAreNeededFromRequestOptions(JObject bomSystem)
    {
       bool? needsDedicatedRootAggr = GetBoolOrDoNot(bomSystem, JsonModelConstants.SysNeedsDedicatedRootAggregateConfig);

       return needsDedicatedRootAggr.HasValue && needsDedicatedRootAggr.Value;
    }

    /// <summary>
    /// A missing key gives the enum's default (zero) value. A present value goes through
    /// Enum.Parse, which accepts a member name or a numeric string and throws on anything else.
    /// </summary>
    private SparesLevel DetermineSparesLevelFromRequestOptions(JObject bomSystem)
    {
      var default_sparesLevel = GetEnumOrDoNot(bomSystem, JsonModelConstants.SysSpareLevelConfig, typeof(SparesLevel));

      return (SparesLevel)(default_sparesLevel);
    }

    /// <summary>
    /// A combined model-plus-suffix value takes precedence. The two-part form is only tried when
    /// that value is absent, and null results if neither form resolves.
    /// </summary>
    private string GetSystemModelWithConfigSuffix(JObject bomSystem)
    {
      return GetSystemModelWithConfigSuffixFromSingleElement(bomSystem) ?? GetSystemModelWithConfigSuffixFromDualElements(bomSystem);
    }

    private string GetSystemModelWithConfigSuffixFromSingleElement(JObject bomSystem)
    {
      return GetStringOrDoNot(bomSystem, JsonModelConstants.SysModelAndSuffixAsSingleValue);
    }

    /// <summary>
    /// Both parts must be present. The first PlatformModel row whose PlatformName and
    /// ConfigTypeName equal them exactly (case-sensitive) supplies the combined name. With no
    /// match, the result is null.
    /// </summary>
    private string GetSystemModelWithConfigSuffixFromDualElements(JObject bomSystem)
    {

      string modelValue = GetStringOrDoNot(bomSystem, JsonModelConstants.SysModelWithoutConfigSuffix);
      string configSuffixValue = GetStringOrDoNot(bomSystem, JsonModelConstants.SysModelConfigDesc);

      if (modelValue != null && configSuffixValue != null)
      {

        foreach (DM.PlatformModelRow row in this.dm.PlatformModel)
        {
          if (row.PlatformName == modelValue && row.ConfigTypeName == configSuffixValue)
          {
            return row.Name;
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Same precedence as the model lookup: a single combined version value wins over the
    /// version-plus-mode pair.
    /// </summary>
    private string GetVersionWithModeSuffix(JObject bomSystem)
    {
      return this.GetVersionWithModeSuffixFromSingleElement(bomSystem) ?? this.GetVersionWithModeSuffixFromDualElements(bomSystem);
    }

    private string GetVersionWithModeSuffixFromSingleElement(JObject bomSystem)
    {
      return GetStringOrDoNot(bomSystem, JsonModelConstants.SysVersionAndModeAsSingleValue);
    }

    private string GetVersionWithModeSuffixFromDualElements(JObject bomSystem)
    {
      var onTapVersion = GetStringOrDoNot(bomSystem, JsonModelConstants.SysVersionWithoutMode);
      // The mode is read as a boolean, so text other than true/false makes this lookup return
      // null.
      var runtimeMode = GetBoolOrDoNot(bomSystem, JsonModelConstants.SysVersionMode);

      if (onTapVersion != null && runtimeMode != null)
      {
        foreach (DM.OperatingSystemReleaseRow row in this.dm.OperatingSystemRelease)
        {
          // This is XNOR, true when both flags agree. For example, IsClustered true with mode true
          // gives !(true^true) = true (match). IsClustered true with mode false gives !(true) =
          // false (no match).
          var modesMatch = !(row.IsClustered ^ runtimeMode.Value);

          // The first row matching both the version number and the mode wins. Rows are scanned in
          // table order.
          if (row.OntapVersionNumber == onTapVersion)
          {
            if (modesMatch)
            {
              return row.Version;
            }
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Value types, enums included, get a zero-initialised instance. Reference types get null.
    /// </summary>
    private static object GetDefaultValue(Type t)
    {
      if (t.IsValueType || t.IsEnum)
      {
      return Activator.CreateInstance(t);
      }
      
      return null;
    }

    /// <summary>
    /// Null is returned only when the key is missing and the supplied type is not an enum. A
    /// present but unknown name makes Enum.Parse throw.
    /// </summary>
    private static Enum GetEnumOrDoNot(JObject from, string key, Type enumType) 
    {
      var v = from[key];

      if (v != null)
      {
        return (Enum)Enum.Parse(enumType, v.ToString());
      }
      else if (enumType.IsEnum)
      {
        return (Enum)TranslatesJsonModelToScenarioModel.GetDefaultValue(enumType);
      }

      return null;
    }

    /// <summary>
    /// JToken.ToString on a string JValue gives the bare text without quotes. An object or array
    /// token would give its JSON text.
    /// </summary>
    private static string GetStringOrDoNot(JObject from, string key) 
    {
      var v = from[key];

      if (v != null) 
      {
        return v.ToString();
      }

      return null;
    }

    /// <summary>
    /// A JSON boolean stringifies as "True" or "False", hence the lowercasing. The same lowercasing
    /// also accepts string values such as "TRUE".
    /// </summary>
    private static bool? GetBoolOrDoNot(JObject from, string key) 
    {
      var v = from[key];
      
      if (v != null) 
      {
        switch (v.ToString().ToLower()) 
        {
          case "true":
            return true;
          case "false":
            return false;
          default:
            return null;
        }
      } 
      else 
      {
        return null;
      }
    }

    /// <summary>
    /// A present but unparsable value yields 0, not null, because TryParse writes 0 on failure. For
    /// example, "12.5" or "abc" both become 0.
    /// </summary>
    private static int? GetIntOrDoNot(JObject from, string key) 
    {
      var v = from[key];

      if (v != null)
      {
        var returnedVal = 0;

        int.TryParse(v.ToString(), out returnedVal);
        return returnedVal;
      }

      return null;
    }

    #endregion

    #region building system

    /// <summary>
    /// Parse errors and a top level that is not an object (failed cast) both surface as one generic
    /// Exception carrying the original as its inner exception.
    /// </summary>
    private JObject AttemptToParseAndLoadJsonObjectFromRawJsonString(string json)
    {
      try
      {
        return (JObject)JsonConvert.DeserializeObject(json);
      }
      catch (Exception ex)
      {
        throw new Exception("TranslatesJsonModelToScenarioModel: Could not convert incoming json into a model.", ex);
      }
    }


    /// <summary>
    /// Any failure while constructing the compatibility information is rethrown as
    /// ArgumentOutOfRangeException naming the requested model. The original error becomes the inner
    /// exception.
    /// </summary>
    private StorageSystemCompatibilityInformation LoadCompatabilityInformationForMobileModel(string systemModelNumber, string systemOnTapVersion)
    {
      StorageSystemCompatibilityInformation compatibilityInformation = null;
      try
      {
        compatibilityInformation = new StorageSystemCompatibilityInformation(systemModelNumber, systemOnTapVersion);
        if (compatibilityInformation == null)
        {
          throw new Exception(string.Format("Compatability info could not be determined for model [{0}] with version [{1}]", systemModelNumber, systemOnTapVersion));
        }
      }
      catch (Exception ex)
      {
        throw new ArgumentOutOfRangeException(
          string.Format("Invalid controller model {0} specified", systemModelNumber), ex);
      }

      return compatibilityInformation;
    }

    /// <summary>
    /// An internal shelf entry adds a single embedded shelf when its model is set and its count is
    /// positive; its Count is not otherwise used. Its drives are matched against the whole drive
    /// table rather than a per-shelf list.
    /// </summary>
    private void AddEmbeddedShelf(StorageSystemBuilder systemBuilder, StorageSystemCompatibilityInformation compatabilityInfo, MinimalModel.Shelf internalShelf)
    {
      if (compatabilityInfo.SupportedEmbeddedShelf != null)
      {
        if (!string.IsNullOrEmpty(internalShelf.Model) && internalShelf.Count > 0)
        {
          var driveListing = this.GetDriveListingForModelShelf(compatabilityInfo, internalShelf, null);
          // Count() runs the lazy drive lookup, so an unsupported drive throws here. Containing
          // then receives the same enumerable and the lookup runs again.
          if (driveListing.Count() > 0)
          {
            systemBuilder.WithEmbeddedShelf().Containing(driveListing, false);
          }
        }
      }
      else
      {
        // On a platform without an embedded shelf, an internal entry with a zero count is ignored
        // instead of rejected.
        if (internalShelf.Count > 0)
        {
          throw new InvalidOperationException("Controller does not support embedded shelf.");
        }
      }
    }

    /// <summary>
    /// Each external shelf entry is matched by name against the platform's supported external
    /// shelves and added Count times with its drives. The drive listing is lazy, so
    /// unsupported-drive errors surface when it is enumerated.
    /// </summary>
    private void AddShelvesToStorageSystem(StorageSystemBuilder systemBuilder, StorageSystemCompatibilityInformation compatabilityInfo, MinimalModel.Shelf[] shelves)
    {
      foreach (var shelf in shelves)
      {
        DM.ShelfRow shelfType = null;
        try
        {
          // Single throws both when no shelf matches and when several do. Both cases are rethrown
          // as ArgumentOutOfRangeException naming the shelf and the platform.
          shelfType = compatabilityInfo.SupportedExternalShelves.Single(s => s.ShelfName.Equals(shelf.Model));
        }
        catch (Exception)
        {
          throw new ArgumentOutOfRangeException(string.Format("The shelf of type {0} is not compatible with storage system {1}.", shelf.Model, compatabilityInfo.BoundPlatform.PlatformModel));
        }

        if (shelfType != null)
        {
          var driveListing = this.GetDriveListingForModelShelf(compatabilityInfo, shelf, shelfType);
          if (driveListing != null)
          {
            systemBuilder.WithExternalShelves(shelfType, shelf.Count).Containing(driveListing, true);
          }
          else
          {
            systemBuilder.WithExternalShelves(shelfType, shelf.Count);
            throw new ArgumentOutOfRangeException("Drive not supported by shelf.");
          }
        }
        else
        {
          throw new ArgumentOutOfRangeException("Shelf is not supported by the controller.");
        }
      }
    }

    /// <summary>
    /// Part numbers are compared case-insensitively via ToLower, and the first supported card that
    /// matches is returned. With no match, this throws rather than returning null.
    /// </summary>
    private DM.BoundPlatformOSCardRow GetCardUsingModelNumberCompatibleWithStorageSystem(StorageSystem storageSystem, string modelNumber)
    {
      var detector = new DetermineSupportedPCICards(storageSystem.BoundPlatformIfKnown);
      var cardSearch = from card in detector.GetAllSupportedPCICards()
                       where card.CardRow.PartNumber.ToLower().Equals(modelNumber.ToLower())
                       select card;

      var found = cardSearch.FirstOrDefault();

      if (found != null)
      {
        return found;
      }

      throw new ArgumentOutOfRangeException(string.Format("Card with model number {0} is not supported by the controller.", modelNumber));
    }

    /// <summary>
    /// Lazy iterator yielding (drive row, count) pairs. External shelves look up drives in the
    /// compatibility list keyed by shelfTypeIfKnown; internal shelves pass null for it and search
    /// the full drive table. Part numbers match exactly (case-sensitive), and the first unknown
    /// drive throws mid-enumeration.
    /// </summary>
    private IEnumerable<Tuple<DM.DriveRow, int>> GetDriveListingForModelShelf(StorageSystemCompatibilityInformation compatabilityInfo, MinimalModel.Shelf shelf, DM.ShelfRow shelfTypeIfKnown)
    {
      foreach (var drive in shelf.Drives)
      {
        DM.DriveRow driveRow = null;

        if (!shelf.IsInternal)
        {
          driveRow = compatabilityInfo.SupportedDrivesByShelf[shelfTypeIfKnown].Where(drv => drv.PartNumber.Equals(drive.Model)).FirstOrDefault();
        }
        else
        {
          driveRow = LazyDataManagerLoader.DataManager.Drive.Where(drv => drv.PartNumber.Equals(drive.Model)).FirstOrDefault();
        }
        
        if (driveRow != null)
        {
          yield return new Tuple<DM.DriveRow, int>(driveRow, drive.Count);
        }
        else
        {
          throw new ArgumentOutOfRangeException(string.Format("Drive with model number {0} is not supported by shelf type {1}.", drive.Model, shelf.Model));
        }
       }
    }

    /// <summary>
    /// Only a system holding at least one drive is handed to AggregateBuilder.
    /// </summary>
    private void AddAggregatesToStorageSystem(StorageSystem storageSystem, bool needsDedicatedRootAggregate)
    {
      if (IsSystemFilledWithDrives(storageSystem))
      {
        var builder = new AggregateBuilder(storageSystem);
        builder.FillWithAggregates(needsDedicatedRootAggregate);
      }
    }

    /// <summary>
    /// First() throws when the system has no controllers. A null card list adds nothing.
    /// </summary>
    private void AddCardsToStorageSystem(StorageSystem storageSystem, MinimalModel.Card[] cardsToAdd)
    {
      var controller = storageSystem.Controllers.First();
      if (controller != null)
      {
        if (cardsToAdd != null)
        {
          var controllerCardsToAdd = SplitCardsBetweenControllers(storageSystem, cardsToAdd);

          foreach (var controllersWithCardListing in controllerCardsToAdd)
          {
            foreach (var cardSummary in controllersWithCardListing.Item2)
            {
              // Each card model is resolved against the cards supported by the bound platform; an
              // unsupported model throws and stops adding further cards.
              var platformOsCardDataRow = this.GetCardUsingModelNumberCompatibleWithStorageSystem(storageSystem, cardSummary.Model);

              if (platformOsCardDataRow != null)
              {
                AddCardsToControllerGivenSummaryAndDataRow(controllersWithCardListing.Item1, cardSummary, platformOsCardDataRow);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Lazily yields one card list per controller. A card with Count 1 is copied unchanged to every
    /// controller, so each controller gets one. Other counts are divided by integer division,
    /// dropping any remainder: 4 cards on 2 controllers gives 2 each, 3 cards gives 1 each, and 0
    /// gives 0.
    /// </summary>
    private IEnumerable<Tuple<Controller, MinimalModel.Card[]>> SplitCardsBetweenControllers(StorageSystem storageSystem, MinimalModel.Card[] allCardsToAdd)
    {
      var controllers = storageSystem.Controllers.ToList();
      var controllerCount = controllers.Count;

      foreach (var controller in controllers)
      {
        var controllerCards = new List<MinimalModel.Card>();
        foreach (var c in allCardsToAdd)
        {
          if (c.Count == 1)
          {
            controllerCards.Add(c);
          }
          else
          {
            controllerCards.Add(new MinimalModel.Card()
            {
              Count = c.Count / controllerCount,
              Description = c.Description,
              Model = c.Model
            });
          }
        }

        yield return new Tuple<Controller, MinimalModel.Card[]>(controller, controllerCards.ToArray());
      }
    }

    /// <summary>
    /// Creates up to Count cards on the controller. The preferred slot is recomputed on every pass,
    /// after any card the previous pass created, and a card that CanCreateNewCard rejects is
    /// skipped without error.
    /// </summary>
    private static void AddCardsToControllerGivenSummaryAndDataRow(Controller controller, MinimalModel.Card cardSummary, DM.BoundPlatformOSCardRow cardDataRow)
    {
      for (var count = 0; count < cardSummary.Count; count++)
      {
        var preferredSlot = ExtendsToProvideCardsSlotsPrefs.GetPreferredSlot(cardDataRow, controller);
        if (CardBuilder.CanCreateNewCard(controller, cardDataRow.CardRow))
        {
          CardBuilder.CreateNewCard(controller, cardDataRow.CardRow, preferredSlot.SlotNumber);
        }
      }
    }

    #endregion

    #region jtoken systems and boms parsing

    /// <summary>
    /// A null system, or one whose drive collection is empty, counts as not filled.
    /// </summary>
    private bool IsSystemFilledWithDrives(StorageSystem system)
    {
      return system != null && system.AllDrives.Count > 0;
    }

    /// <summary>
    /// Without a BOM element, Shelves and Cards stay null.
    /// </summary>
    private void PopulateMinimalModelUsingSystemBom(JToken sys, MinimalModel model)
    {
      if (sys[JsonModelConstants.BomElementName] != null)
      {
        var bom = sys[JsonModelConstants.BomElementName];

        model.Shelves = DetermineShelvesToAddFromParsingSystemBom(bom);
        model.Cards = DetermineCardsToAddFromParsingSystemBom(bom);
      }
    }

    /// <summary>
    /// A missing or non-array shelf element yields an empty array rather than null. Each parsed
    /// shelf always gets a non-null drive array.
    /// </summary>
    private static MinimalModel.Shelf[] DetermineShelvesToAddFromParsingSystemBom(JToken bom)
    {
      var shelfList = new List<MinimalModel.Shelf>();
      if (bom[JsonModelConstants.ShelfElementName] != null && bom[JsonModelConstants.ShelfElementName] is JArray)
      {
        foreach (var shelfToken in bom[JsonModelConstants.ShelfElementName] as JArray)
        {
          var shelf = CreateNewShelfWithInformationFromShelfToken(shelfToken);
          shelf.Drives = GetDriveListForGivenShelf(shelfToken);
          
          shelfList.Add(shelf);     
        }
      }

      return shelfList.ToArray();
    }

    /// <summary>
    /// Same rule as shelves: a missing or non-array card element yields an empty array.
    /// </summary>
    private static MinimalModel.Card[] DetermineCardsToAddFromParsingSystemBom(JToken bom)
    {
      var cards = new List<MinimalModel.Card>();
      if (bom[JsonModelConstants.CardElementName] != null && bom[JsonModelConstants.CardElementName] is JArray)
      {
        foreach (var token in (JArray)bom[JsonModelConstants.CardElementName])
        {
          cards.Add(CreateNewCardWithInformationFromCardToken(token));
        }
      }

      return cards.ToArray();
    }

    /// <summary>
    /// Each card element must be a JSON object, since the casts throw otherwise. A missing count
    /// leaves Count at 0, and an unparsable one also gives 0.
    /// </summary>
    private static MinimalModel.Card CreateNewCardWithInformationFromCardToken(JToken card)
    {
      var returnCard = new MinimalModel.Card() { Model = GetStringOrDoNot((JObject)card, JsonModelConstants.CardModelElementName), Description = GetStringOrDoNot((JObject)card, JsonModelConstants.CardDescriptionElementName) };
       
      var intCount = GetIntOrDoNot((JObject)card, JsonModelConstants.CardCountElementName);
      if (intCount.HasValue)
      {
        returnCard.Count = intCount.Value;
      }

      return returnCard;
    }

    /// <summary>
    /// A missing count leaves the shelf count at 0. The embedded flag defaults to false, so
    /// unflagged shelves are treated as external.
    /// </summary>
    private static MinimalModel.Shelf CreateNewShelfWithInformationFromShelfToken(JToken shelf)
    {
      var returnShelf = new MinimalModel.Shelf() { Model = GetStringOrDoNot((JObject)shelf, JsonModelConstants.ShelfModelElementName) };
      
      var intCount = GetIntOrDoNot((JObject)shelf, JsonModelConstants.ShelfCountElementName);
      if (intCount.HasValue)
      {
        returnShelf.Count = intCount.Value;
      }

      if (DetermineIfShelfIsEmbeddedFromShelfToken(shelf))
      {
        returnShelf.IsInternal = true;
      }

      return returnShelf;
    }

    /// <summary>
    /// A null token, a missing flag, or non-boolean text all mean not embedded.
    /// </summary>
    private static bool DetermineIfShelfIsEmbeddedFromShelfToken(JToken shelf)
    {
      if (shelf != null)
      {
        var isEmbeddedFlag = GetBoolOrDoNot((JObject)shelf, JsonModelConstants.ShelfIsEmbeddedElementName);
         
        if (isEmbeddedFlag.HasValue)
        {
          return isEmbeddedFlag.Value;
        }
      }

      return false;
    }

    /// <summary>
    /// When the shelf carries an array-valued drive element, that array is used. Otherwise drives
    /// are read from numbered per-drive keys on the shelf object.
    /// </summary>
    private static MinimalModel.Shelf.Drive[] GetDriveListForGivenShelf(JToken shelf)
    {
      var driveList = new List<MinimalModel.Shelf.Drive>();

      var isDriveArrayMode = false;
      if (shelf[JsonModelConstants.ShelfDriveArrayElementName] != null && shelf[JsonModelConstants.ShelfDriveArrayElementName] is JArray)
      {
        isDriveArrayMode = true;
      }

      if (isDriveArrayMode)
      {
        GetDriveListingUsingArrayApproach(ref driveList, (JArray)shelf[JsonModelConstants.ShelfDriveArrayElementName]);
      }
      else
      {
        GetDriveListingUsingTemplateDrivenApproach(ref driveList, shelf);
      }

      return driveList.ToArray();
    }

    /// <summary>
    /// Each array entry must be an object. A missing count or raw size stays 0, and an entry is
    /// kept even when its model is missing.
    /// </summary>
    private static void GetDriveListingUsingArrayApproach(ref List<MinimalModel.Shelf.Drive> driveList, JArray shelfDriveArray)
    {
      foreach (var driveToken in shelfDriveArray)
      {
        var drive = new MinimalModel.Shelf.Drive() { Model = GetStringOrDoNot((JObject)driveToken, JsonModelConstants.ShelfDriveArrayModelElementName), Description = GetStringOrDoNot((JObject)driveToken, JsonModelConstants.ShelfDriveArrayDescriptionElementName) };

        var count = GetIntOrDoNot((JObject)driveToken, JsonModelConstants.ShelfDriveArrayCountElementName);
        if (count.HasValue)
        {
          drive.Count = GetIntOrDoNot((JObject)driveToken, JsonModelConstants.ShelfDriveArrayCountElementName).Value;
        }

        var rawGb = GetIntOrDoNot((JObject)driveToken, JsonModelConstants.ShelfDriveArrayRawGBElementName);
        if (rawGb.HasValue)
        {
          drive.RawGb = GetIntOrDoNot((JObject)driveToken, JsonModelConstants.ShelfDriveArrayRawGBElementName).Value;
        }

        driveList.Add(drive);
      }
    }

    /// <summary>
    /// Numbered keys are read from index 1 upward. The loop stops at the first index with no count
    /// key, so with keys for 1, 2 and 4, drive 4 is never read. Unparsable count or size values
    /// become 0.
    /// </summary>
    private static void GetDriveListingUsingTemplateDrivenApproach(ref List<MinimalModel.Shelf.Drive> driveList, JToken shelf)
    {
      var driveCounter = 1;

      while (shelf[string.Format(JsonModelConstants.ShelfDriveCountTemplate, driveCounter)] != null)
      {
        var drive = new MinimalModel.Shelf.Drive();
        
        var driveCountToken = string.Format(JsonModelConstants.ShelfDriveCountTemplate, driveCounter);
        var driveModelToken = string.Format(JsonModelConstants.ShelfDriveModelTemplate, driveCounter);
        var driveRawGbToken = string.Format(JsonModelConstants.ShelfDriveRawGbTemplate, driveCounter);

        if (shelf[driveCountToken] != null)
        {
          var driveCount = 0;
          int.TryParse(shelf[driveCountToken].ToString(), out driveCount);

          drive.Count = driveCount;
        }

        if (shelf[driveModelToken] != null)
        {
          drive.Model = shelf[driveModelToken].ToString();
        }

        if (shelf[driveRawGbToken] != null)
        {
          var driveRawGb = 0;

          int.TryParse(shelf[driveRawGbToken].ToString(), out driveRawGb);
          drive.RawGb = driveRawGb;
        }

        // Entries without a model are dropped, but the index still advances so later drives are
        // read.
        if (!string.IsNullOrEmpty(drive.Model))
        {
          driveList.Add(drive);
        }

        driveCounter++;
      }
    }

    #endregion
  }
}
