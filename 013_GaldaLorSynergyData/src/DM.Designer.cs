namespace GaldaLor.Synergy.Data {
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("DM")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    public partial class DM : global::System.Data.DataSet {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private void InitClass() {
            this.DataSetName = "DM";
            this.Prefix = "";
            this.Namespace = "http://tempuri.org/DataManagerBasics.xsd";
            this.EnforceConstraints = true;
            this.SchemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
            this.tableVendor = new VendorDataTable();
            base.Tables.Add(this.tableVendor);
            this.tableOperatingSystemRelease = new OperatingSystemReleaseDataTable();
            base.Tables.Add(this.tableOperatingSystemRelease);
            this.tableOperatingSystemFamily = new OperatingSystemFamilyDataTable();
            base.Tables.Add(this.tableOperatingSystemFamily);
            this.tablePlatformGroup = new PlatformGroupDataTable();
            base.Tables.Add(this.tablePlatformGroup);
            this.tablePlatformFamily = new PlatformFamilyDataTable();
            base.Tables.Add(this.tablePlatformFamily);
            this.tablePlatformModel = new PlatformModelDataTable();
            base.Tables.Add(this.tablePlatformModel);
            this.tableBoundPlatformOS = new BoundPlatformOSDataTable();
            base.Tables.Add(this.tableBoundPlatformOS);
            this.tableBoundPlatformOSShelf = new BoundPlatformOSShelfDataTable();
            base.Tables.Add(this.tableBoundPlatformOSShelf);
            this.tableBoundPlatformOSDrive = new BoundPlatformOSDriveDataTable();
            base.Tables.Add(this.tableBoundPlatformOSDrive);
            this.tableDrive = new DriveDataTable();
            base.Tables.Add(this.tableDrive);
            this.tableShelf = new ShelfDataTable();
            base.Tables.Add(this.tableShelf);
            this.tableBoundShelfDrive = new BoundShelfDriveDataTable();
            base.Tables.Add(this.tableBoundShelfDrive);
            this.tableSwitch = new SwitchDataTable();
            base.Tables.Add(this.tableSwitch);
            this.tableSDSCardModel = new SDSCardModelDataTable();
            base.Tables.Add(this.tableSDSCardModel);
            this.tableSwitchModule = new SwitchModuleDataTable();
            base.Tables.Add(this.tableSwitchModule);
            this.tableSysConfigCard = new SysConfigCardDataTable();
            base.Tables.Add(this.tableSysConfigCard);
            this.tableSysConfigCardSlot = new SysConfigCardSlotDataTable();
            base.Tables.Add(this.tableSysConfigCardSlot);
            this.tableEnvProductType = new EnvProductTypeDataTable();
            base.Tables.Add(this.tableEnvProductType);
            this.tableEnvCabinetConfig = new EnvCabinetConfigDataTable();
            base.Tables.Add(this.tableEnvCabinetConfig);
            this.tableEnvProductConfigPowerSpecs = new EnvProductConfigPowerSpecsDataTable();
            base.Tables.Add(this.tableEnvProductConfigPowerSpecs);
            this.tableEnvProductConfig = new EnvProductConfigDataTable();
            base.Tables.Add(this.tableEnvProductConfig);
            this.tableBoundPlatformOSCard = new BoundPlatformOSCardDataTable();
            base.Tables.Add(this.tableBoundPlatformOSCard);
            this.tableCard = new CardDataTable();
            base.Tables.Add(this.tableCard);
            this.tableCardCategory = new CardCategoryDataTable();
            base.Tables.Add(this.tableCardCategory);
            this.tableBoundEnvEmbeddedPlatform = new BoundEnvEmbeddedPlatformDataTable();
            base.Tables.Add(this.tableBoundEnvEmbeddedPlatform);
            this.tableBoundEnvPlatformConfig = new BoundEnvPlatformConfigDataTable();
            base.Tables.Add(this.tableBoundEnvPlatformConfig);
            this.tableBoundEnvShelfDrive = new BoundEnvShelfDriveDataTable();
            base.Tables.Add(this.tableBoundEnvShelfDrive);
            this.tableBoundPlatformOSCardSlotPrefs = new BoundPlatformOSCardSlotPrefsDataTable();
            base.Tables.Add(this.tableBoundPlatformOSCardSlotPrefs);
            this.tablePlatformPorts = new PlatformPortsDataTable();
            base.Tables.Add(this.tablePlatformPorts);
            this.tableMediaType = new MediaTypeDataTable();
            base.Tables.Add(this.tableMediaType);
            this.tableBoundCardCardCategory = new BoundCardCardCategoryDataTable();
            base.Tables.Add(this.tableBoundCardCardCategory);
            this.tableVSeriesThirdPartyStorageSupport = new VSeriesThirdPartyStorageSupportDataTable();
            base.Tables.Add(this.tableVSeriesThirdPartyStorageSupport);
            this.tableBoundPlatformOSShelfDriveIncompatibility = new BoundPlatformOSShelfDriveIncompatibilityDataTable();
            base.Tables.Add(this.tableBoundPlatformOSShelfDriveIncompatibility);
            this.tableCModeOSSwitch = new CModeOSSwitchDataTable();
            base.Tables.Add(this.tableCModeOSSwitch);
            this.tableBoundEnvSwitch = new BoundEnvSwitchDataTable();
            base.Tables.Add(this.tableBoundEnvSwitch);
            this.tableBoundDriveDriveModel = new BoundDriveDriveModelDataTable();
            base.Tables.Add(this.tableBoundDriveDriveModel);
            this.tableBoundPlatformOsShelfDrive = new BoundPlatformOsShelfDriveDataTable();
            base.Tables.Add(this.tableBoundPlatformOsShelfDrive);
            this.tableBoundPlatformOSRAIDLimits = new BoundPlatformOSRAIDLimitsDataTable();
            base.Tables.Add(this.tableBoundPlatformOSRAIDLimits);
            this.tableShelfConfig = new ShelfConfigDataTable();
            base.Tables.Add(this.tableShelfConfig);
            global::System.Data.ForeignKeyConstraint fkc;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Drive_BoundShelfDrive", new global::System.Data.DataColumn[] {
                        this.tableDrive.DriveIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundShelfDrive.DriveIdColumn});
            this.tableBoundShelfDrive.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_PlatformModel_CardSlotPreferences", new global::System.Data.DataColumn[] {
                        this.tablePlatformModel.PlatformModelIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableSysConfigCardSlot.PlatformModelIdColumn});
            this.tableSysConfigCardSlot.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_OperatingSystemRelease_CardSlotPreferences", new global::System.Data.DataColumn[] {
                        this.tableOperatingSystemRelease.OSIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableSysConfigCardSlot.OSIdColumn});
            this.tableSysConfigCardSlot.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Card_BoundPlatformOSCard", new global::System.Data.DataColumn[] {
                        this.tableCard.CardIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundPlatformOSCard.CardIdColumn});
            this.tableBoundPlatformOSCard.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_CardCategory_BoundPlatformOSCard", new global::System.Data.DataColumn[] {
                        this.tableCardCategory.CardCategoryIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundPlatformOSCard.CardCategoryIdColumn});
            this.tableBoundPlatformOSCard.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_PlatformModel_BoundPlatformOSCard", new global::System.Data.DataColumn[] {
                        this.tablePlatformModel.PlatformModelIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundPlatformOSCard.PlatformModelIdColumn});
            this.tableBoundPlatformOSCard.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_OperatingSystemRelease_BoundPlatformOSCard", new global::System.Data.DataColumn[] {
                        this.tableOperatingSystemRelease.OSIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundPlatformOSCard.OSIdColumn});
            this.tableBoundPlatformOSCard.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("PlatformModel_PlatformPorts", new global::System.Data.DataColumn[] {
                        this.tablePlatformModel.PlatformModelIdColumn}, new global::System.Data.DataColumn[] {
                        this.tablePlatformPorts.PlatformModelIdColumn});
            this.tablePlatformPorts.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.None;
            fkc.UpdateRule = global::System.Data.Rule.None;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_CModeOSSwitch", new global::System.Data.DataColumn[] {
                        this.tableSwitch.SwitchIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableCModeOSSwitch.SwitchIdColumn});
            this.tableCModeOSSwitch.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_OperatingSystemRelease_CModeOSSwitch", new global::System.Data.DataColumn[] {
                        this.tableOperatingSystemRelease.OSIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableCModeOSSwitch.OSIdColumn});
            this.tableCModeOSSwitch.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            this.relationFK_Drive_BoundShelfDrive = new global::System.Data.DataRelation("FK_Drive_BoundShelfDrive", new global::System.Data.DataColumn[] {
                        this.tableDrive.DriveIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundShelfDrive.DriveIdColumn}, false);
            this.Relations.Add(this.relationFK_Drive_BoundShelfDrive);
            this.relationFK_PlatformModel_CardSlotPreferences = new global::System.Data.DataRelation("FK_PlatformModel_CardSlotPreferences", new global::System.Data.DataColumn[] {
                        this.tablePlatformModel.PlatformModelIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableSysConfigCardSlot.PlatformModelIdColumn}, false);
            this.Relations.Add(this.relationFK_PlatformModel_CardSlotPreferences);
            this.relationFK_OperatingSystemRelease_CardSlotPreferences = new global::System.Data.DataRelation("FK_OperatingSystemRelease_CardSlotPreferences", new global::System.Data.DataColumn[] {
                        this.tableOperatingSystemRelease.OSIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableSysConfigCardSlot.OSIdColumn}, false);
            this.Relations.Add(this.relationFK_OperatingSystemRelease_CardSlotPreferences);
            this.relationFK_Card_BoundPlatformOSCard = new global::System.Data.DataRelation("FK_Card_BoundPlatformOSCard", new global::System.Data.DataColumn[] {
                        this.tableCard.CardIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundPlatformOSCard.CardIdColumn}, false);
            this.Relations.Add(this.relationFK_Card_BoundPlatformOSCard);
            this.relationFK_CardCategory_BoundPlatformOSCard = new global::System.Data.DataRelation("FK_CardCategory_BoundPlatformOSCard", new global::System.Data.DataColumn[] {
                        this.tableCardCategory.CardCategoryIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundPlatformOSCard.CardCategoryIdColumn}, false);
            this.Relations.Add(this.relationFK_CardCategory_BoundPlatformOSCard);
            this.relationFK_PlatformModel_BoundPlatformOSCard = new global::System.Data.DataRelation("FK_PlatformModel_BoundPlatformOSCard", new global::System.Data.DataColumn[] {
                        this.tablePlatformModel.PlatformModelIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundPlatformOSCard.PlatformModelIdColumn}, false);
            this.Relations.Add(this.relationFK_PlatformModel_BoundPlatformOSCard);
            this.relationFK_OperatingSystemRelease_BoundPlatformOSCard = new global::System.Data.DataRelation("FK_OperatingSystemRelease_BoundPlatformOSCard", new global::System.Data.DataColumn[] {
                        this.tableOperatingSystemRelease.OSIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundPlatformOSCard.OSIdColumn}, false);
            this.Relations.Add(this.relationFK_OperatingSystemRelease_BoundPlatformOSCard);
            this.relationPlatformModel_PlatformPorts = new global::System.Data.DataRelation("PlatformModel_PlatformPorts", new global::System.Data.DataColumn[] {
                        this.tablePlatformModel.PlatformModelIdColumn}, new global::System.Data.DataColumn[] {
                        this.tablePlatformPorts.PlatformModelIdColumn}, false);
            this.Relations.Add(this.relationPlatformModel_PlatformPorts);
            this.relationFK_CModeOSSwitch = new global::System.Data.DataRelation("FK_CModeOSSwitch", new global::System.Data.DataColumn[] {
                        this.tableSwitch.SwitchIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableCModeOSSwitch.SwitchIdColumn}, false);
            this.Relations.Add(this.relationFK_CModeOSSwitch);
            this.relationFK_OperatingSystemRelease_CModeOSSwitch = new global::System.Data.DataRelation("FK_OperatingSystemRelease_CModeOSSwitch", new global::System.Data.DataColumn[] {
                        this.tableOperatingSystemRelease.OSIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableCModeOSSwitch.OSIdColumn}, false);
            this.Relations.Add(this.relationFK_OperatingSystemRelease_CModeOSSwitch);
            this.relationOperatingSystemFamily_OperatingSystemRelease = new global::System.Data.DataRelation("OperatingSystemFamily_OperatingSystemRelease", new global::System.Data.DataColumn[] {
                        this.tableOperatingSystemFamily.FamilyIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableOperatingSystemRelease.FamilyIdColumn}, false);
            this.Relations.Add(this.relationOperatingSystemFamily_OperatingSystemRelease);
            this.relationPlatformGroup_PlatformFamily = new global::System.Data.DataRelation("PlatformGroup_PlatformFamily", new global::System.Data.DataColumn[] {
                        this.tablePlatformGroup.PlatformGroupIdColumn}, new global::System.Data.DataColumn[] {
                        this.tablePlatformFamily.PlatformGroupIdColumn}, false);
            this.Relations.Add(this.relationPlatformGroup_PlatformFamily);
            this.relationPlatformFamily_Platform = new global::System.Data.DataRelation("PlatformFamily_Platform", new global::System.Data.DataColumn[] {
                        this.tablePlatformFamily.PlatformFamilyIdColumn}, new global::System.Data.DataColumn[] {
                        this.tablePlatformModel.PlatformFamilyIdColumn}, false);
            this.Relations.Add(this.relationPlatformFamily_Platform);
            this.relationFK_BoundPlatformOS_OS = new global::System.Data.DataRelation("FK_BoundPlatformOS_OS", new global::System.Data.DataColumn[] {
                        this.tableOperatingSystemRelease.OSIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundPlatformOS.OSIdColumn}, false);
            this.Relations.Add(this.relationFK_BoundPlatformOS_OS);
            this.relationPlatformModel_BoundPlatformOS = new global::System.Data.DataRelation("PlatformModel_BoundPlatformOS", new global::System.Data.DataColumn[] {
                        this.tablePlatformModel.PlatformModelIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundPlatformOS.PlatformModelIdColumn}, false);
            this.Relations.Add(this.relationPlatformModel_BoundPlatformOS);
            this.relationFK_BoundPlatformShelfLimit_BoundPlatform = new global::System.Data.DataRelation("FK_BoundPlatformShelfLimit_BoundPlatform", new global::System.Data.DataColumn[] {
                        this.tableBoundPlatformOS.BoundPlatformOSIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundPlatformOSShelf.BoundPlatformOSIdColumn}, false);
            this.Relations.Add(this.relationFK_BoundPlatformShelfLimit_BoundPlatform);
            this.relationFK_BoundPlatformDriveLimit_BoundPlatform = new global::System.Data.DataRelation("FK_BoundPlatformDriveLimit_BoundPlatform", new global::System.Data.DataColumn[] {
                        this.tableBoundPlatformOS.BoundPlatformOSIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundPlatformOSDrive.BoundPlatformOSIdColumn}, false);
            this.Relations.Add(this.relationFK_BoundPlatformDriveLimit_BoundPlatform);
            this.relationFK_BoundPlatformDriveLimit_Drive = new global::System.Data.DataRelation("FK_BoundPlatformDriveLimit_Drive", new global::System.Data.DataColumn[] {
                        this.tableDrive.DriveIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundPlatformOSDrive.DriveIdColumn}, false);
            this.Relations.Add(this.relationFK_BoundPlatformDriveLimit_Drive);
            this.relationFK_BoundPlatformShelfLimit_Shelf = new global::System.Data.DataRelation("FK_BoundPlatformShelfLimit_Shelf", new global::System.Data.DataColumn[] {
                        this.tableShelf.ShelfIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundPlatformOSShelf.ShelfIdColumn}, false);
            this.Relations.Add(this.relationFK_BoundPlatformShelfLimit_Shelf);
            this.relationFK_BoundShelf_Shelf = new global::System.Data.DataRelation("FK_BoundShelf_Shelf", new global::System.Data.DataColumn[] {
                        this.tableShelf.ShelfIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundShelfDrive.ShelfIdColumn}, false);
            this.Relations.Add(this.relationFK_BoundShelf_Shelf);
            this.relationFK_EnvProductType_EnvProductConfig = new global::System.Data.DataRelation("FK_EnvProductType_EnvProductConfig", new global::System.Data.DataColumn[] {
                        this.tableEnvProductType.EnvProductTypeIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableEnvProductConfig.EnvProductTypeIdColumn}, false);
            this.Relations.Add(this.relationFK_EnvProductType_EnvProductConfig);
            this.relationFK_EnvProductConfig_EnvProductConfigPowerSpecs = new global::System.Data.DataRelation("FK_EnvProductConfig_EnvProductConfigPowerSpecs", new global::System.Data.DataColumn[] {
                        this.tableEnvProductConfig.EnvProductConfigIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableEnvProductConfigPowerSpecs.EnvProductConfigIdColumn}, false);
            this.Relations.Add(this.relationFK_EnvProductConfig_EnvProductConfigPowerSpecs);
            this.relationEnvProductConfig_BoundEnvPlatformConfig = new global::System.Data.DataRelation("EnvProductConfig_BoundEnvPlatformConfig", new global::System.Data.DataColumn[] {
                        this.tableEnvProductConfig.EnvProductConfigIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundEnvPlatformConfig.EnvProductConfigIdColumn}, false);
            this.Relations.Add(this.relationEnvProductConfig_BoundEnvPlatformConfig);
            this.relationPlatformModel_BoundEnvPlatformConfig = new global::System.Data.DataRelation("PlatformModel_BoundEnvPlatformConfig", new global::System.Data.DataColumn[] {
                        this.tablePlatformModel.PlatformModelIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundEnvPlatformConfig.PlatformModelIdColumn}, false);
            this.Relations.Add(this.relationPlatformModel_BoundEnvPlatformConfig);
            this.relationDrive_BoundEnvEmbeddedPlatform = new global::System.Data.DataRelation("Drive_BoundEnvEmbeddedPlatform", new global::System.Data.DataColumn[] {
                        this.tableDrive.DriveIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundEnvEmbeddedPlatform.DriveIdColumn}, false);
            this.Relations.Add(this.relationDrive_BoundEnvEmbeddedPlatform);
            this.relationEnvProductConfig_BoundEnvEmbeddedPlatform = new global::System.Data.DataRelation("EnvProductConfig_BoundEnvEmbeddedPlatform", new global::System.Data.DataColumn[] {
                        this.tableEnvProductConfig.EnvProductConfigIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundEnvEmbeddedPlatform.EnvProductConfigIdColumn}, false);
            this.Relations.Add(this.relationEnvProductConfig_BoundEnvEmbeddedPlatform);
            this.relationPlatformModel_BoundEnvEmbeddedPlatform = new global::System.Data.DataRelation("PlatformModel_BoundEnvEmbeddedPlatform", new global::System.Data.DataColumn[] {
                        this.tablePlatformModel.PlatformModelIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundEnvEmbeddedPlatform.PlatformModelIdColumn}, false);
            this.Relations.Add(this.relationPlatformModel_BoundEnvEmbeddedPlatform);
            this.relationEnvProductConfig_BoundEnvShelfDrive = new global::System.Data.DataRelation("EnvProductConfig_BoundEnvShelfDrive", new global::System.Data.DataColumn[] {
                        this.tableEnvProductConfig.EnvProductConfigIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundEnvShelfDrive.EnvProductConfigIdColumn}, false);
            this.Relations.Add(this.relationEnvProductConfig_BoundEnvShelfDrive);
            this.relationDrive_BoundEnvShelfDrive = new global::System.Data.DataRelation("Drive_BoundEnvShelfDrive", new global::System.Data.DataColumn[] {
                        this.tableDrive.DriveIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundEnvShelfDrive.DriveIdColumn}, false);
            this.Relations.Add(this.relationDrive_BoundEnvShelfDrive);
            this.relationShelf_BoundEnvShelfDrive = new global::System.Data.DataRelation("Shelf_BoundEnvShelfDrive", new global::System.Data.DataColumn[] {
                        this.tableShelf.ShelfIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundEnvShelfDrive.ShelfIdColumn}, false);
            this.Relations.Add(this.relationShelf_BoundEnvShelfDrive);
            this.relationFK_BoundPlatformOS_BoundPlatformOSCard = new global::System.Data.DataRelation("FK_BoundPlatformOS_BoundPlatformOSCard", new global::System.Data.DataColumn[] {
                        this.tableBoundPlatformOS.BoundPlatformOSIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundPlatformOSCard.BoundPlatformOSIdColumn}, false);
            this.Relations.Add(this.relationFK_BoundPlatformOS_BoundPlatformOSCard);
            this.relationFK_BoundPlatformOSCard_BoundPlatformOSCardSlotPrefs = new global::System.Data.DataRelation("FK_BoundPlatformOSCard_BoundPlatformOSCardSlotPrefs", new global::System.Data.DataColumn[] {
                        this.tableBoundPlatformOSCard.BoundPlatformOSCardIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundPlatformOSCardSlotPrefs.BoundPlatformOSCardIdColumn}, false);
            this.Relations.Add(this.relationFK_BoundPlatformOSCard_BoundPlatformOSCardSlotPrefs);
            this.relationMediaType_Card = new global::System.Data.DataRelation("MediaType_Card", new global::System.Data.DataColumn[] {
                        this.tableMediaType.MediaTypeIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableCard.MediaTypeIdColumn}, false);
            this.Relations.Add(this.relationMediaType_Card);
            this.relationMediaType_PlatformPorts = new global::System.Data.DataRelation("MediaType_PlatformPorts", new global::System.Data.DataColumn[] {
                        this.tableMediaType.MediaTypeIdColumn}, new global::System.Data.DataColumn[] {
                        this.tablePlatformPorts.MediaTypeIdColumn}, false);
            this.Relations.Add(this.relationMediaType_PlatformPorts);
            this.relationCard_BoundCardCardCategory = new global::System.Data.DataRelation("Card_BoundCardCardCategory", new global::System.Data.DataColumn[] {
                        this.tableCard.CardIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundCardCardCategory.CardIdColumn}, false);
            this.Relations.Add(this.relationCard_BoundCardCardCategory);
            this.relationCardCategory_BoundCardCardCategory = new global::System.Data.DataRelation("CardCategory_BoundCardCardCategory", new global::System.Data.DataColumn[] {
                        this.tableCardCategory.CardCategoryIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundCardCardCategory.CardCategoryIdColumn}, false);
            this.Relations.Add(this.relationCardCategory_BoundCardCardCategory);
            this.relationBoundPlatformOS_BoundPlatformOSShelfDriveIncompatibility = new global::System.Data.DataRelation("BoundPlatformOS_BoundPlatformOSShelfDriveIncompatibility", new global::System.Data.DataColumn[] {
                        this.tableBoundPlatformOS.BoundPlatformOSIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundPlatformOSShelfDriveIncompatibility.BoundPlatformOSIdColumn}, false);
            this.Relations.Add(this.relationBoundPlatformOS_BoundPlatformOSShelfDriveIncompatibility);
            this.relationDrive_BoundPlatformOSShelfDriveIncompatibility = new global::System.Data.DataRelation("Drive_BoundPlatformOSShelfDriveIncompatibility", new global::System.Data.DataColumn[] {
                        this.tableDrive.DriveIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundPlatformOSShelfDriveIncompatibility.DriveIdColumn}, false);
            this.Relations.Add(this.relationDrive_BoundPlatformOSShelfDriveIncompatibility);
            this.relationShelf_BoundPlatformOSShelfDriveIncompatibility = new global::System.Data.DataRelation("Shelf_BoundPlatformOSShelfDriveIncompatibility", new global::System.Data.DataColumn[] {
                        this.tableShelf.ShelfIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundPlatformOSShelfDriveIncompatibility.ShelfIdColumn}, false);
            this.Relations.Add(this.relationShelf_BoundPlatformOSShelfDriveIncompatibility);
            this.relationEnvProductConfig_BoundEnvSwitch = new global::System.Data.DataRelation("EnvProductConfig_BoundEnvSwitch", new global::System.Data.DataColumn[] {
                        this.tableEnvProductConfig.EnvProductConfigIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundEnvSwitch.EnvProductConfigIdColumn}, false);
            this.Relations.Add(this.relationEnvProductConfig_BoundEnvSwitch);
            this.relationSwitch_BoundEnvSwitch = new global::System.Data.DataRelation("Switch_BoundEnvSwitch", new global::System.Data.DataColumn[] {
                        this.tableSwitch.SwitchIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundEnvSwitch.SwitchIdColumn}, false);
            this.Relations.Add(this.relationSwitch_BoundEnvSwitch);
            this.relationBoundDriveDriveModel_Drive = new global::System.Data.DataRelation("BoundDriveDriveModel_Drive", new global::System.Data.DataColumn[] {
                        this.tableBoundDriveDriveModel.DriveIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableDrive.DriveIdColumn}, false);
            this.Relations.Add(this.relationBoundDriveDriveModel_Drive);
            this.relationBoundPlatformOS_BoundPlatformOsShelfDrive = new global::System.Data.DataRelation("BoundPlatformOS_BoundPlatformOsShelfDrive", new global::System.Data.DataColumn[] {
                        this.tableBoundPlatformOS.BoundPlatformOSIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundPlatformOsShelfDrive.BoundPlatformOSIdColumn}, false);
            this.Relations.Add(this.relationBoundPlatformOS_BoundPlatformOsShelfDrive);
            this.relationFK_Shelf_PlatformModel = new global::System.Data.DataRelation("FK_Shelf_PlatformModel", new global::System.Data.DataColumn[] {
                        this.tableShelf.ShelfIdColumn}, new global::System.Data.DataColumn[] {
                        this.tablePlatformModel.EmbeddedShelfIdColumn}, false);
            this.Relations.Add(this.relationFK_Shelf_PlatformModel);
            this.relationBoundShelfDrive_BoundPlatformOsShelfDrive = new global::System.Data.DataRelation("BoundShelfDrive_BoundPlatformOsShelfDrive", new global::System.Data.DataColumn[] {
                        this.tableBoundShelfDrive.BoundShelfDriveIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundPlatformOsShelfDrive.BoundShelfDriveIdColumn}, false);
            this.Relations.Add(this.relationBoundShelfDrive_BoundPlatformOsShelfDrive);
            this.relationBoundPlatformOS_BoundPlatformOSRAIDLimits = new global::System.Data.DataRelation("BoundPlatformOS_BoundPlatformOSRAIDLimits", new global::System.Data.DataColumn[] {
                        this.tableBoundPlatformOS.BoundPlatformOSIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBoundPlatformOSRAIDLimits.BoundPlatformOSIdColumn}, false);
            this.Relations.Add(this.relationBoundPlatformOS_BoundPlatformOSRAIDLimits);
            this.relationShelf_ShelfConfig_ShelfId = new global::System.Data.DataRelation("Shelf_ShelfConfig_ShelfId", new global::System.Data.DataColumn[] {
                        this.tableShelf.ShelfIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableShelfConfig.ShelfIdColumn}, false);
            this.Relations.Add(this.relationShelf_ShelfConfig_ShelfId);
            this.relationSecondaryConfiguredBoundShelfDrive = new global::System.Data.DataRelation("SecondaryConfiguredBoundShelfDrive", new global::System.Data.DataColumn[] {
                        this.tableBoundShelfDrive.BoundShelfDriveIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableShelfConfig.SecondaryConfiguredBoundShelfDriveIdColumn}, false);
            this.Relations.Add(this.relationSecondaryConfiguredBoundShelfDrive);
            this.relationPrimaryConfiguredBoundShelfDrive = new global::System.Data.DataRelation("PrimaryConfiguredBoundShelfDrive", new global::System.Data.DataColumn[] {
                        this.tableBoundShelfDrive.BoundShelfDriveIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableShelfConfig.PrimaryConfiguredBoundShelfDriveIdColumn}, false);
            this.Relations.Add(this.relationPrimaryConfiguredBoundShelfDrive);
        }
    }
}
#pragma warning restore 1591
