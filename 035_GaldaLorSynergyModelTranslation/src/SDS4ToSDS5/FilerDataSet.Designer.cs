namespace GaldaLor.Synergy.Model.Translation.SDS4ToSDS5 {
    
    
    public partial class FilerDataSet : global::System.Data.DataSet {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private void InitClass() {
            this.DataSetName = "FilerDataSet";
            this.Prefix = "";
            this.Namespace = "http://tempuri.org/FilerDataSet.xsd";
            this.CaseSensitive = true;
            this.EnforceConstraints = true;
            this.SchemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
            this.tableStorageSystem = new StorageSystemDataTable();
            base.Tables.Add(this.tableStorageSystem);
            this.tableFiler = new FilerDataTable();
            base.Tables.Add(this.tableFiler);
            this.tableIPSpace = new IPSpaceDataTable(false);
            base.Tables.Add(this.tableIPSpace);
            this.tableMultiStore = new MultiStoreDataTable();
            base.Tables.Add(this.tableMultiStore);
            this.tableAggregate = new AggregateDataTable(false);
            base.Tables.Add(this.tableAggregate);
            this.tableFlexVol = new FlexVolDataTable(false);
            base.Tables.Add(this.tableFlexVol);
            this.tableiGroup = new iGroupDataTable(false);
            base.Tables.Add(this.tableiGroup);
            this.tableFilerPort = new FilerPortDataTable(false);
            base.Tables.Add(this.tableFilerPort);
            this.tableDiskAllocation = new DiskAllocationDataTable(false);
            base.Tables.Add(this.tableDiskAllocation);
            this.tableTradVol = new TradVolDataTable();
            base.Tables.Add(this.tableTradVol);
            this.tableQtree = new QtreeDataTable(false);
            base.Tables.Add(this.tableQtree);
            this.tableVIF = new VIFDataTable(false);
            base.Tables.Add(this.tableVIF);
            this.tableNetworkInterface = new NetworkInterfaceDataTable(false);
            base.Tables.Add(this.tableNetworkInterface);
            this.tableCIFSShare = new CIFSShareDataTable(false);
            base.Tables.Add(this.tableCIFSShare);
            this.tableNFSExport = new NFSExportDataTable(false);
            base.Tables.Add(this.tableNFSExport);
            this.tableSnapMirror = new SnapMirrorDataTable(false);
            base.Tables.Add(this.tableSnapMirror);
            this.tableDiskLoop = new DiskLoopDataTable();
            base.Tables.Add(this.tableDiskLoop);
            this.tableVolume = new VolumeDataTable();
            base.Tables.Add(this.tableVolume);
            this.tableShelfModule = new ShelfModuleDataTable();
            base.Tables.Add(this.tableShelfModule);
            this.tableLUN = new LUNDataTable(false);
            base.Tables.Add(this.tableLUN);
            this.tableHost = new HostDataTable();
            base.Tables.Add(this.tableHost);
            this.tableHBA = new HBADataTable(false);
            base.Tables.Add(this.tableHBA);
            this.tablePCICards = new PCICardsDataTable();
            base.Tables.Add(this.tablePCICards);
            this.tableRaidGroup = new RaidGroupDataTable();
            base.Tables.Add(this.tableRaidGroup);
            this.tableProject = new ProjectDataTable();
            base.Tables.Add(this.tableProject);
            this.tableACL = new ACLDataTable(false);
            base.Tables.Add(this.tableACL);
            this.tableOptions = new OptionsDataTable();
            base.Tables.Add(this.tableOptions);
            this.tableiGroupMember = new iGroupMemberDataTable(false);
            base.Tables.Add(this.tableiGroupMember);
            this.tableFCSwitch = new FCSwitchDataTable(false);
            base.Tables.Add(this.tableFCSwitch);
            this.tableFCSwitchModule = new FCSwitchModuleDataTable();
            base.Tables.Add(this.tableFCSwitchModule);
            this.tableFCSwitchPort = new FCSwitchPortDataTable();
            base.Tables.Add(this.tableFCSwitchPort);
            this.tableZoneSet = new ZoneSetDataTable();
            base.Tables.Add(this.tableZoneSet);
            this.tableZone = new ZoneDataTable(false);
            base.Tables.Add(this.tableZone);
            this.tableZoneMember = new ZoneMemberDataTable();
            base.Tables.Add(this.tableZoneMember);
            this.tableLicense = new LicenseDataTable();
            base.Tables.Add(this.tableLicense);
            this.tableRDS_Questionaire = new RDS_QuestionaireDataTable();
            base.Tables.Add(this.tableRDS_Questionaire);
            this.tableSnapVault = new SnapVaultDataTable(false);
            base.Tables.Add(this.tableSnapVault);
            this.tableOSSV = new OSSVDataTable(false);
            base.Tables.Add(this.tableOSSV);
            this.tableSnapVaultSnapSchedule = new SnapVaultSnapScheduleDataTable(false);
            base.Tables.Add(this.tableSnapVaultSnapSchedule);
            this.tableShelfStack = new ShelfStackDataTable();
            base.Tables.Add(this.tableShelfStack);
            this.tableDiskShelf = new DiskShelfDataTable();
            base.Tables.Add(this.tableDiskShelf);
            this.tableFMCLusterSwitch = new FMCLusterSwitchDataTable();
            base.Tables.Add(this.tableFMCLusterSwitch);
            this.tableApplication = new ApplicationDataTable();
            base.Tables.Add(this.tableApplication);
            this.tableApplicationStorage = new ApplicationStorageDataTable();
            base.Tables.Add(this.tableApplicationStorage);
            this.tableVSeriesLUN = new VSeriesLUNDataTable();
            base.Tables.Add(this.tableVSeriesLUN);
            this.tableRaidGroupDisks = new RaidGroupDisksDataTable();
            base.Tables.Add(this.tableRaidGroupDisks);
            this.tableIGroupMappedLUN = new IGroupMappedLUNDataTable();
            base.Tables.Add(this.tableIGroupMappedLUN);
            global::System.Data.ForeignKeyConstraint fkc;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_StorageSystem_Filer", new global::System.Data.DataColumn[] {
                        this.tableStorageSystem.ClusterIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFiler.ClusterIDColumn});
            this.tableFiler.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Filer_IPSpace", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableIPSpace.FilerIDColumn});
            this.tableIPSpace.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Filer_MultiStore", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableMultiStore.FilerIDColumn});
            this.tableMultiStore.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Filer_Aggregate", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableAggregate.FilerIDColumn});
            this.tableAggregate.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Aggregate_FlexVol", new global::System.Data.DataColumn[] {
                        this.tableAggregate.AggregateIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFlexVol.AggregateIDColumn});
            this.tableFlexVol.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Filer_FlexVol", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFlexVol.FilerIDColumn});
            this.tableFlexVol.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Filer_iGroup", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableiGroup.FilerIDColumn});
            this.tableiGroup.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Filer_FilerPort", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFilerPort.FilerIDColumn});
            this.tableFilerPort.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Filer_DiskAllocation", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableDiskAllocation.FilerIDColumn});
            this.tableDiskAllocation.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Filer_TradVol", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableTradVol.FilerIDColumn});
            this.tableTradVol.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Filer_Qtree", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableQtree.FilerIDColumn});
            this.tableQtree.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_FlexVol_Qtree", new global::System.Data.DataColumn[] {
                        this.tableFlexVol.FlexVolIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableQtree.VolumeIDColumn});
            this.tableQtree.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Filer_VIF", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableVIF.FilerIDColumn});
            this.tableVIF.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_IPSpace_NetworkInterface", new global::System.Data.DataColumn[] {
                        this.tableIPSpace.IPSpaceIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableNetworkInterface.IPSpaceIDColumn});
            this.tableNetworkInterface.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Filer_NetworkInterface", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableNetworkInterface.FilerIDColumn});
            this.tableNetworkInterface.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_FlexVol_CIFSShare", new global::System.Data.DataColumn[] {
                        this.tableFlexVol.FlexVolIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCIFSShare.VolumeIDColumn});
            this.tableCIFSShare.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Filer_CIFSShare", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCIFSShare.FilerIDColumn});
            this.tableCIFSShare.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FlexVol_NFSExport", new global::System.Data.DataColumn[] {
                        this.tableFlexVol.FlexVolIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableNFSExport.VolumeIDColumn});
            this.tableNFSExport.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.Cascade;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Filer_NFSExport", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableNFSExport.FilerIDColumn});
            this.tableNFSExport.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_FlexVol_SnapMirror1", new global::System.Data.DataColumn[] {
                        this.tableFlexVol.FlexVolIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSnapMirror.DestVolumeIDColumn});
            this.tableSnapMirror.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_FlexVol_SnapMirror", new global::System.Data.DataColumn[] {
                        this.tableFlexVol.FlexVolIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSnapMirror.SrcVolumeIDColumn});
            this.tableSnapMirror.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Filer_SnapMirror1", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSnapMirror.DestFilerIDColumn});
            this.tableSnapMirror.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Filer_SnapMirror", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSnapMirror.SrcFilerIDColumn});
            this.tableSnapMirror.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Filer_Volume", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableVolume.FilerIDColumn});
            this.tableVolume.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Filer_ShelfModule", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableShelfModule.FilerIDColumn});
            this.tableShelfModule.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_FilerPort_ShelfModule", new global::System.Data.DataColumn[] {
                        this.tableFilerPort.PortIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableShelfModule.PortIDColumn});
            this.tableShelfModule.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_DiskShelf_ShelfModule", new global::System.Data.DataColumn[] {
                        this.tableDiskShelf.DiskShelfIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableShelfModule.DiskShelfIDColumn});
            this.tableShelfModule.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_FlexVol_LUN", new global::System.Data.DataColumn[] {
                        this.tableFlexVol.FlexVolIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableLUN.VolumeIDColumn});
            this.tableLUN.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Filer_LUN", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableLUN.FilerIDColumn});
            this.tableLUN.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Host_HBA", new global::System.Data.DataColumn[] {
                        this.tableHost.HostIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableHBA.HostIDColumn});
            this.tableHBA.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Filer_PCICards", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePCICards.FilerIDColumn});
            this.tablePCICards.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Aggregate_RaidGroup", new global::System.Data.DataColumn[] {
                        this.tableAggregate.AggregateIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableRaidGroup.AggregateIDColumn});
            this.tableRaidGroup.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_CIFSShare_ACL", new global::System.Data.DataColumn[] {
                        this.tableCIFSShare.CIFSShareIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableACL.CIFSShareIDColumn});
            this.tableACL.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Filer_Options", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableOptions.FilerIDColumn});
            this.tableOptions.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_iGroup_iGroupMember", new global::System.Data.DataColumn[] {
                        this.tableiGroup.iGroupIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableiGroupMember.iGroupIDColumn});
            this.tableiGroupMember.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_FCSwitch_FCSwitchModule", new global::System.Data.DataColumn[] {
                        this.tableFCSwitch.SwitchIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFCSwitchModule.SwitchIDColumn});
            this.tableFCSwitchModule.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_FCSwitch_FCSwitchPort", new global::System.Data.DataColumn[] {
                        this.tableFCSwitch.SwitchIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFCSwitchPort.SwitchIDColumn});
            this.tableFCSwitchPort.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_FCSwitch_ZoneSet", new global::System.Data.DataColumn[] {
                        this.tableFCSwitch.SwitchIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableZoneSet.SwitchIDColumn});
            this.tableZoneSet.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_FCSwitch_Zone", new global::System.Data.DataColumn[] {
                        this.tableFCSwitch.SwitchIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableZone.SwitchIDColumn});
            this.tableZone.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Zone_ZoneMember", new global::System.Data.DataColumn[] {
                        this.tableZone.ZoneIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableZoneMember.ZoneIDColumn});
            this.tableZoneMember.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Filer_License", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableLicense.FilerIDColumn});
            this.tableLicense.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_FlexVol_SnapVault", new global::System.Data.DataColumn[] {
                        this.tableFlexVol.FlexVolIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSnapVault.SrcVolumeIDColumn});
            this.tableSnapVault.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_FlexVol_SnapVault1", new global::System.Data.DataColumn[] {
                        this.tableFlexVol.FlexVolIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSnapVault.DestVolumeIDColumn});
            this.tableSnapVault.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Filer_SnapVault", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSnapVault.SrcFilerIDColumn});
            this.tableSnapVault.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Filer_SnapVault1", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSnapVault.DestFilerIDColumn});
            this.tableSnapVault.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Host_OSSV", new global::System.Data.DataColumn[] {
                        this.tableHost.HostIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableOSSV.SrcHostIDColumn});
            this.tableOSSV.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_FlexVol_OSSV", new global::System.Data.DataColumn[] {
                        this.tableFlexVol.FlexVolIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableOSSV.DestVolumeIDColumn});
            this.tableOSSV.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Filer_OSSV", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableOSSV.DestFilerIDColumn});
            this.tableOSSV.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_FlexVol_SnapVaultSnapSchedule", new global::System.Data.DataColumn[] {
                        this.tableFlexVol.FlexVolIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSnapVaultSnapSchedule.VolumeIDColumn});
            this.tableSnapVaultSnapSchedule.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Filer_SnapVaultSnapSchedule", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSnapVaultSnapSchedule.FilerIDColumn});
            this.tableSnapVaultSnapSchedule.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("StorageSystem_ShelfStack", new global::System.Data.DataColumn[] {
                        this.tableStorageSystem.ClusterIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableShelfStack.ClusterIDColumn});
            this.tableShelfStack.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_StorageSystem_FilerFMCSwitch", new global::System.Data.DataColumn[] {
                        this.tableStorageSystem.ClusterIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFMCLusterSwitch.ClusterIDColumn});
            this.tableFMCLusterSwitch.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_FCSwitch_FilerFMCSwitch", new global::System.Data.DataColumn[] {
                        this.tableFCSwitch.SwitchIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFMCLusterSwitch.SwitchIDColumn});
            this.tableFMCLusterSwitch.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Filer_ApplicationStorage", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableApplicationStorage.FilerIDColumn});
            this.tableApplicationStorage.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Application_ApplicationStorage", new global::System.Data.DataColumn[] {
                        this.tableApplication.AppIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableApplicationStorage.AppIDColumn});
            this.tableApplicationStorage.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_RaidGroup_RaidGroupDisks", new global::System.Data.DataColumn[] {
                        this.tableRaidGroup.RAIDGroupIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableRaidGroupDisks.RAIDGroupIDColumn});
            this.tableRaidGroupDisks.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_iGroup_iGroupMappedLUN", new global::System.Data.DataColumn[] {
                        this.tableiGroup.iGroupIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableIGroupMappedLUN.iGroupIDColumn});
            this.tableIGroupMappedLUN.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_LUN_iGroupMappedLUN", new global::System.Data.DataColumn[] {
                        this.tableLUN.LUNIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableIGroupMappedLUN.LUNIDColumn});
            this.tableIGroupMappedLUN.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            this.relationFK_StorageSystem_Filer = new global::System.Data.DataRelation("FK_StorageSystem_Filer", new global::System.Data.DataColumn[] {
                        this.tableStorageSystem.ClusterIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFiler.ClusterIDColumn}, false);
            this.Relations.Add(this.relationFK_StorageSystem_Filer);
            this.relationFK_Filer_IPSpace = new global::System.Data.DataRelation("FK_Filer_IPSpace", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableIPSpace.FilerIDColumn}, false);
            this.Relations.Add(this.relationFK_Filer_IPSpace);
            this.relationFK_Filer_MultiStore = new global::System.Data.DataRelation("FK_Filer_MultiStore", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableMultiStore.FilerIDColumn}, false);
            this.Relations.Add(this.relationFK_Filer_MultiStore);
            this.relationFK_Filer_Aggregate = new global::System.Data.DataRelation("FK_Filer_Aggregate", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableAggregate.FilerIDColumn}, false);
            this.Relations.Add(this.relationFK_Filer_Aggregate);
            this.relationFK_Aggregate_FlexVol = new global::System.Data.DataRelation("FK_Aggregate_FlexVol", new global::System.Data.DataColumn[] {
                        this.tableAggregate.AggregateIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFlexVol.AggregateIDColumn}, false);
            this.Relations.Add(this.relationFK_Aggregate_FlexVol);
            this.relationFK_Filer_FlexVol = new global::System.Data.DataRelation("FK_Filer_FlexVol", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFlexVol.FilerIDColumn}, false);
            this.Relations.Add(this.relationFK_Filer_FlexVol);
            this.relationFK_Filer_iGroup = new global::System.Data.DataRelation("FK_Filer_iGroup", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableiGroup.FilerIDColumn}, false);
            this.Relations.Add(this.relationFK_Filer_iGroup);
            this.relationFK_Filer_FilerPort = new global::System.Data.DataRelation("FK_Filer_FilerPort", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFilerPort.FilerIDColumn}, false);
            this.Relations.Add(this.relationFK_Filer_FilerPort);
            this.relationFK_Filer_DiskAllocation = new global::System.Data.DataRelation("FK_Filer_DiskAllocation", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableDiskAllocation.FilerIDColumn}, false);
            this.Relations.Add(this.relationFK_Filer_DiskAllocation);
            this.relationFK_Filer_TradVol = new global::System.Data.DataRelation("FK_Filer_TradVol", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableTradVol.FilerIDColumn}, false);
            this.Relations.Add(this.relationFK_Filer_TradVol);
            this.relationFK_Filer_Qtree = new global::System.Data.DataRelation("FK_Filer_Qtree", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableQtree.FilerIDColumn}, false);
            this.Relations.Add(this.relationFK_Filer_Qtree);
            this.relationFK_FlexVol_Qtree = new global::System.Data.DataRelation("FK_FlexVol_Qtree", new global::System.Data.DataColumn[] {
                        this.tableFlexVol.FlexVolIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableQtree.VolumeIDColumn}, false);
            this.Relations.Add(this.relationFK_FlexVol_Qtree);
            this.relationFK_Filer_VIF = new global::System.Data.DataRelation("FK_Filer_VIF", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableVIF.FilerIDColumn}, false);
            this.Relations.Add(this.relationFK_Filer_VIF);
            this.relationFK_IPSpace_NetworkInterface = new global::System.Data.DataRelation("FK_IPSpace_NetworkInterface", new global::System.Data.DataColumn[] {
                        this.tableIPSpace.IPSpaceIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableNetworkInterface.IPSpaceIDColumn}, false);
            this.Relations.Add(this.relationFK_IPSpace_NetworkInterface);
            this.relationFK_Filer_NetworkInterface = new global::System.Data.DataRelation("FK_Filer_NetworkInterface", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableNetworkInterface.FilerIDColumn}, false);
            this.Relations.Add(this.relationFK_Filer_NetworkInterface);
            this.relationFK_FlexVol_CIFSShare = new global::System.Data.DataRelation("FK_FlexVol_CIFSShare", new global::System.Data.DataColumn[] {
                        this.tableFlexVol.FlexVolIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCIFSShare.VolumeIDColumn}, false);
            this.Relations.Add(this.relationFK_FlexVol_CIFSShare);
            this.relationFK_Filer_CIFSShare = new global::System.Data.DataRelation("FK_Filer_CIFSShare", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCIFSShare.FilerIDColumn}, false);
            this.Relations.Add(this.relationFK_Filer_CIFSShare);
            this.relationFlexVol_NFSExport = new global::System.Data.DataRelation("FlexVol_NFSExport", new global::System.Data.DataColumn[] {
                        this.tableFlexVol.FlexVolIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableNFSExport.VolumeIDColumn}, false);
            this.Relations.Add(this.relationFlexVol_NFSExport);
            this.relationFK_Filer_NFSExport = new global::System.Data.DataRelation("FK_Filer_NFSExport", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableNFSExport.FilerIDColumn}, false);
            this.Relations.Add(this.relationFK_Filer_NFSExport);
            this.relationFK_FlexVol_SnapMirror1 = new global::System.Data.DataRelation("FK_FlexVol_SnapMirror1", new global::System.Data.DataColumn[] {
                        this.tableFlexVol.FlexVolIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSnapMirror.DestVolumeIDColumn}, false);
            this.Relations.Add(this.relationFK_FlexVol_SnapMirror1);
            this.relationFK_FlexVol_SnapMirror = new global::System.Data.DataRelation("FK_FlexVol_SnapMirror", new global::System.Data.DataColumn[] {
                        this.tableFlexVol.FlexVolIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSnapMirror.SrcVolumeIDColumn}, false);
            this.Relations.Add(this.relationFK_FlexVol_SnapMirror);
            this.relationFK_Filer_SnapMirror1 = new global::System.Data.DataRelation("FK_Filer_SnapMirror1", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSnapMirror.DestFilerIDColumn}, false);
            this.Relations.Add(this.relationFK_Filer_SnapMirror1);
            this.relationFK_Filer_SnapMirror = new global::System.Data.DataRelation("FK_Filer_SnapMirror", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSnapMirror.SrcFilerIDColumn}, false);
            this.Relations.Add(this.relationFK_Filer_SnapMirror);
            this.relationFK_Filer_Volume = new global::System.Data.DataRelation("FK_Filer_Volume", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableVolume.FilerIDColumn}, false);
            this.Relations.Add(this.relationFK_Filer_Volume);
            this.relationFK_Filer_ShelfModule = new global::System.Data.DataRelation("FK_Filer_ShelfModule", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableShelfModule.FilerIDColumn}, false);
            this.Relations.Add(this.relationFK_Filer_ShelfModule);
            this.relationFK_FilerPort_ShelfModule = new global::System.Data.DataRelation("FK_FilerPort_ShelfModule", new global::System.Data.DataColumn[] {
                        this.tableFilerPort.PortIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableShelfModule.PortIDColumn}, false);
            this.Relations.Add(this.relationFK_FilerPort_ShelfModule);
            this.relationFK_DiskShelf_ShelfModule = new global::System.Data.DataRelation("FK_DiskShelf_ShelfModule", new global::System.Data.DataColumn[] {
                        this.tableDiskShelf.DiskShelfIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableShelfModule.DiskShelfIDColumn}, false);
            this.Relations.Add(this.relationFK_DiskShelf_ShelfModule);
            this.relationFK_FlexVol_LUN = new global::System.Data.DataRelation("FK_FlexVol_LUN", new global::System.Data.DataColumn[] {
                        this.tableFlexVol.FlexVolIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableLUN.VolumeIDColumn}, false);
            this.Relations.Add(this.relationFK_FlexVol_LUN);
            this.relationFK_Filer_LUN = new global::System.Data.DataRelation("FK_Filer_LUN", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableLUN.FilerIDColumn}, false);
            this.Relations.Add(this.relationFK_Filer_LUN);
            this.relationFK_Host_HBA = new global::System.Data.DataRelation("FK_Host_HBA", new global::System.Data.DataColumn[] {
                        this.tableHost.HostIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableHBA.HostIDColumn}, false);
            this.Relations.Add(this.relationFK_Host_HBA);
            this.relationFK_Filer_PCICards = new global::System.Data.DataRelation("FK_Filer_PCICards", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePCICards.FilerIDColumn}, false);
            this.Relations.Add(this.relationFK_Filer_PCICards);
            this.relationFK_Aggregate_RaidGroup = new global::System.Data.DataRelation("FK_Aggregate_RaidGroup", new global::System.Data.DataColumn[] {
                        this.tableAggregate.AggregateIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableRaidGroup.AggregateIDColumn}, false);
            this.Relations.Add(this.relationFK_Aggregate_RaidGroup);
            this.relationFK_CIFSShare_ACL = new global::System.Data.DataRelation("FK_CIFSShare_ACL", new global::System.Data.DataColumn[] {
                        this.tableCIFSShare.CIFSShareIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableACL.CIFSShareIDColumn}, false);
            this.Relations.Add(this.relationFK_CIFSShare_ACL);
            this.relationFK_Filer_Options = new global::System.Data.DataRelation("FK_Filer_Options", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableOptions.FilerIDColumn}, false);
            this.Relations.Add(this.relationFK_Filer_Options);
            this.relationFK_iGroup_iGroupMember = new global::System.Data.DataRelation("FK_iGroup_iGroupMember", new global::System.Data.DataColumn[] {
                        this.tableiGroup.iGroupIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableiGroupMember.iGroupIDColumn}, false);
            this.Relations.Add(this.relationFK_iGroup_iGroupMember);
            this.relationFK_FCSwitch_FCSwitchModule = new global::System.Data.DataRelation("FK_FCSwitch_FCSwitchModule", new global::System.Data.DataColumn[] {
                        this.tableFCSwitch.SwitchIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFCSwitchModule.SwitchIDColumn}, false);
            this.Relations.Add(this.relationFK_FCSwitch_FCSwitchModule);
            this.relationFK_FCSwitch_FCSwitchPort = new global::System.Data.DataRelation("FK_FCSwitch_FCSwitchPort", new global::System.Data.DataColumn[] {
                        this.tableFCSwitch.SwitchIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFCSwitchPort.SwitchIDColumn}, false);
            this.Relations.Add(this.relationFK_FCSwitch_FCSwitchPort);
            this.relationFK_FCSwitch_ZoneSet = new global::System.Data.DataRelation("FK_FCSwitch_ZoneSet", new global::System.Data.DataColumn[] {
                        this.tableFCSwitch.SwitchIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableZoneSet.SwitchIDColumn}, false);
            this.Relations.Add(this.relationFK_FCSwitch_ZoneSet);
            this.relationFK_FCSwitch_Zone = new global::System.Data.DataRelation("FK_FCSwitch_Zone", new global::System.Data.DataColumn[] {
                        this.tableFCSwitch.SwitchIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableZone.SwitchIDColumn}, false);
            this.Relations.Add(this.relationFK_FCSwitch_Zone);
            this.relationFK_Zone_ZoneMember = new global::System.Data.DataRelation("FK_Zone_ZoneMember", new global::System.Data.DataColumn[] {
                        this.tableZone.ZoneIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableZoneMember.ZoneIDColumn}, false);
            this.Relations.Add(this.relationFK_Zone_ZoneMember);
            this.relationFK_Filer_License = new global::System.Data.DataRelation("FK_Filer_License", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableLicense.FilerIDColumn}, false);
            this.Relations.Add(this.relationFK_Filer_License);
            this.relationFK_FlexVol_SnapVault = new global::System.Data.DataRelation("FK_FlexVol_SnapVault", new global::System.Data.DataColumn[] {
                        this.tableFlexVol.FlexVolIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSnapVault.SrcVolumeIDColumn}, false);
            this.Relations.Add(this.relationFK_FlexVol_SnapVault);
            this.relationFK_FlexVol_SnapVault1 = new global::System.Data.DataRelation("FK_FlexVol_SnapVault1", new global::System.Data.DataColumn[] {
                        this.tableFlexVol.FlexVolIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSnapVault.DestVolumeIDColumn}, false);
            this.Relations.Add(this.relationFK_FlexVol_SnapVault1);
            this.relationFK_Filer_SnapVault = new global::System.Data.DataRelation("FK_Filer_SnapVault", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSnapVault.SrcFilerIDColumn}, false);
            this.Relations.Add(this.relationFK_Filer_SnapVault);
            this.relationFK_Filer_SnapVault1 = new global::System.Data.DataRelation("FK_Filer_SnapVault1", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSnapVault.DestFilerIDColumn}, false);
            this.Relations.Add(this.relationFK_Filer_SnapVault1);
            this.relationFK_Host_OSSV = new global::System.Data.DataRelation("FK_Host_OSSV", new global::System.Data.DataColumn[] {
                        this.tableHost.HostIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableOSSV.SrcHostIDColumn}, false);
            this.Relations.Add(this.relationFK_Host_OSSV);
            this.relationFK_FlexVol_OSSV = new global::System.Data.DataRelation("FK_FlexVol_OSSV", new global::System.Data.DataColumn[] {
                        this.tableFlexVol.FlexVolIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableOSSV.DestVolumeIDColumn}, false);
            this.Relations.Add(this.relationFK_FlexVol_OSSV);
            this.relationFK_Filer_OSSV = new global::System.Data.DataRelation("FK_Filer_OSSV", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableOSSV.DestFilerIDColumn}, false);
            this.Relations.Add(this.relationFK_Filer_OSSV);
            this.relationFK_FlexVol_SnapVaultSnapSchedule = new global::System.Data.DataRelation("FK_FlexVol_SnapVaultSnapSchedule", new global::System.Data.DataColumn[] {
                        this.tableFlexVol.FlexVolIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSnapVaultSnapSchedule.VolumeIDColumn}, false);
            this.Relations.Add(this.relationFK_FlexVol_SnapVaultSnapSchedule);
            this.relationFK_Filer_SnapVaultSnapSchedule = new global::System.Data.DataRelation("FK_Filer_SnapVaultSnapSchedule", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSnapVaultSnapSchedule.FilerIDColumn}, false);
            this.Relations.Add(this.relationFK_Filer_SnapVaultSnapSchedule);
            this.relationStorageSystem_ShelfStack = new global::System.Data.DataRelation("StorageSystem_ShelfStack", new global::System.Data.DataColumn[] {
                        this.tableStorageSystem.ClusterIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableShelfStack.ClusterIDColumn}, false);
            this.Relations.Add(this.relationStorageSystem_ShelfStack);
            this.relationFK_StorageSystem_FilerFMCSwitch = new global::System.Data.DataRelation("FK_StorageSystem_FilerFMCSwitch", new global::System.Data.DataColumn[] {
                        this.tableStorageSystem.ClusterIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFMCLusterSwitch.ClusterIDColumn}, false);
            this.Relations.Add(this.relationFK_StorageSystem_FilerFMCSwitch);
            this.relationFK_FCSwitch_FilerFMCSwitch = new global::System.Data.DataRelation("FK_FCSwitch_FilerFMCSwitch", new global::System.Data.DataColumn[] {
                        this.tableFCSwitch.SwitchIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFMCLusterSwitch.SwitchIDColumn}, false);
            this.Relations.Add(this.relationFK_FCSwitch_FilerFMCSwitch);
            this.relationFK_Filer_ApplicationStorage = new global::System.Data.DataRelation("FK_Filer_ApplicationStorage", new global::System.Data.DataColumn[] {
                        this.tableFiler.FilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableApplicationStorage.FilerIDColumn}, false);
            this.Relations.Add(this.relationFK_Filer_ApplicationStorage);
            this.relationFK_Application_ApplicationStorage = new global::System.Data.DataRelation("FK_Application_ApplicationStorage", new global::System.Data.DataColumn[] {
                        this.tableApplication.AppIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableApplicationStorage.AppIDColumn}, false);
            this.Relations.Add(this.relationFK_Application_ApplicationStorage);
            this.relationFK_RaidGroup_RaidGroupDisks = new global::System.Data.DataRelation("FK_RaidGroup_RaidGroupDisks", new global::System.Data.DataColumn[] {
                        this.tableRaidGroup.RAIDGroupIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableRaidGroupDisks.RAIDGroupIDColumn}, false);
            this.Relations.Add(this.relationFK_RaidGroup_RaidGroupDisks);
            this.relationFK_iGroup_iGroupMappedLUN = new global::System.Data.DataRelation("FK_iGroup_iGroupMappedLUN", new global::System.Data.DataColumn[] {
                        this.tableiGroup.iGroupIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableIGroupMappedLUN.iGroupIDColumn}, false);
            this.Relations.Add(this.relationFK_iGroup_iGroupMappedLUN);
            this.relationFK_LUN_iGroupMappedLUN = new global::System.Data.DataRelation("FK_LUN_iGroupMappedLUN", new global::System.Data.DataColumn[] {
                        this.tableLUN.LUNIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableIGroupMappedLUN.LUNIDColumn}, false);
            this.Relations.Add(this.relationFK_LUN_iGroupMappedLUN);
            this.relationHBA_iGroupMember = new global::System.Data.DataRelation("HBA_iGroupMember", new global::System.Data.DataColumn[] {
                        this.tableHBA.HBA_IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableiGroupMember.HBA_IDColumn}, false);
            this.Relations.Add(this.relationHBA_iGroupMember);
            this.relationFK_Qtree_SnapMirror = new global::System.Data.DataRelation("FK_Qtree_SnapMirror", new global::System.Data.DataColumn[] {
                        this.tableQtree.QtreeIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSnapMirror.SrcQtreeIDColumn}, false);
            this.Relations.Add(this.relationFK_Qtree_SnapMirror);
            this.relationMultiStore_FlexVol = new global::System.Data.DataRelation("MultiStore_FlexVol", new global::System.Data.DataColumn[] {
                        this.tableMultiStore.vFilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFlexVol.vFilerIDColumn}, false);
            this.Relations.Add(this.relationMultiStore_FlexVol);
            this.relationFlexVol_MultiStore = new global::System.Data.DataRelation("FlexVol_MultiStore", new global::System.Data.DataColumn[] {
                        this.tableFlexVol.FlexVolIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableMultiStore.RootStorageUnitIDColumn}, false);
            this.Relations.Add(this.relationFlexVol_MultiStore);
            this.relationIPSpace_VIF = new global::System.Data.DataRelation("IPSpace_VIF", new global::System.Data.DataColumn[] {
                        this.tableIPSpace.IPSpaceIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableVIF.IPSpaceIDColumn}, false);
            this.Relations.Add(this.relationIPSpace_VIF);
            this.relationQtree_NFSExport = new global::System.Data.DataRelation("Qtree_NFSExport", new global::System.Data.DataColumn[] {
                        this.tableQtree.QtreeIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableNFSExport.QtreeIDColumn}, false);
            this.Relations.Add(this.relationQtree_NFSExport);
            this.relationQtree_CIFSShare = new global::System.Data.DataRelation("Qtree_CIFSShare", new global::System.Data.DataColumn[] {
                        this.tableQtree.QtreeIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCIFSShare.QtreeIDColumn}, false);
            this.Relations.Add(this.relationQtree_CIFSShare);
            this.relationFK_Qtree_LUN = new global::System.Data.DataRelation("FK_Qtree_LUN", new global::System.Data.DataColumn[] {
                        this.tableQtree.QtreeIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableLUN.QtreeIDColumn}, false);
            this.Relations.Add(this.relationFK_Qtree_LUN);
            this.relationFCSwitchModule_FCSwitchPort = new global::System.Data.DataRelation("FCSwitchModule_FCSwitchPort", new global::System.Data.DataColumn[] {
                        this.tableFCSwitchModule.ModuleIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableFCSwitchPort.ModuleIDColumn}, false);
            this.Relations.Add(this.relationFCSwitchModule_FCSwitchPort);
            this.relationFK_ZoneSet_Zone = new global::System.Data.DataRelation("FK_ZoneSet_Zone", new global::System.Data.DataColumn[] {
                        this.tableZoneSet.ZoneSetIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableZone.ZoneSetIDColumn}, false);
            this.Relations.Add(this.relationFK_ZoneSet_Zone);
            this.relationVIF_NetworkInterface = new global::System.Data.DataRelation("VIF_NetworkInterface", new global::System.Data.DataColumn[] {
                        this.tableVIF.VIF_IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableNetworkInterface.vifIDColumn}, false);
            this.Relations.Add(this.relationVIF_NetworkInterface);
            this.relationStorageSystem_DiskShelf = new global::System.Data.DataRelation("StorageSystem_DiskShelf", new global::System.Data.DataColumn[] {
                        this.tableStorageSystem.ClusterIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableDiskShelf.ClusterIDColumn}, false);
            this.Relations.Add(this.relationStorageSystem_DiskShelf);
            this.relationShelfStack_DiskShelf = new global::System.Data.DataRelation("ShelfStack_DiskShelf", new global::System.Data.DataColumn[] {
                        this.tableShelfStack.StackIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableDiskShelf.StackIDColumn}, false);
            this.Relations.Add(this.relationShelfStack_DiskShelf);
            this.relationFK_Qtree_SnapVault = new global::System.Data.DataRelation("FK_Qtree_SnapVault", new global::System.Data.DataColumn[] {
                        this.tableQtree.QtreeIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableSnapVault.SrcQtreeIDColumn}, false);
            this.Relations.Add(this.relationFK_Qtree_SnapVault);
            this.relationiGroup_LUN = new global::System.Data.DataRelation("iGroup_LUN", new global::System.Data.DataColumn[] {
                        this.tableiGroup.iGroupIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableLUN.iGroupIDColumn}, false);
            this.Relations.Add(this.relationiGroup_LUN);
            this.relationHost_LUN = new global::System.Data.DataRelation("Host_LUN", new global::System.Data.DataColumn[] {
                        this.tableHost.HostIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableLUN.SnapDriveHostIDColumn}, false);
            this.Relations.Add(this.relationHost_LUN);
            this.relationFK_MultiStore_MultiStore = new global::System.Data.DataRelation("FK_MultiStore_MultiStore", new global::System.Data.DataColumn[] {
                        this.tableMultiStore.vFilerIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableMultiStore.SourceVFilerIDColumn}, false);
            this.Relations.Add(this.relationFK_MultiStore_MultiStore);
            this.relationIPSpace_MultiStore = new global::System.Data.DataRelation("IPSpace_MultiStore", new global::System.Data.DataColumn[] {
                        this.tableIPSpace.IPSpaceIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableMultiStore.IPSpaceIDColumn}, false);
            this.Relations.Add(this.relationIPSpace_MultiStore);
            this.relationStorageSystem_VSeriesLUN = new global::System.Data.DataRelation("StorageSystem_VSeriesLUN", new global::System.Data.DataColumn[] {
                        this.tableStorageSystem.ClusterIDColumn}, new global::System.Data.DataColumn[] {
                        this.tableVSeriesLUN.ClusterIDColumn}, false);
            this.Relations.Add(this.relationStorageSystem_VSeriesLUN);
        }
    }
}
#pragma warning restore 1591
