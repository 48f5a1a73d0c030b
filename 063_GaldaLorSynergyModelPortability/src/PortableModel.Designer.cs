namespace GaldaLor.Synergy.Model.Portability {
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class PortableModel : global::System.Data.DataSet {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal void InitVars(bool initTable) {
            this.tableStorageSystem = ((StorageSystemDataTable)(base.Tables["StorageSystem"]));
            if ((initTable == true)) {
                if ((this.tableStorageSystem != null)) {
                    this.tableStorageSystem.InitVars();
                }
            }
            this.tableShelf = ((ShelfDataTable)(base.Tables["Shelf"]));
            if ((initTable == true)) {
                if ((this.tableShelf != null)) {
                    this.tableShelf.InitVars();
                }
            }
            this.tableController = ((ControllerDataTable)(base.Tables["Controller"]));
            if ((initTable == true)) {
                if ((this.tableController != null)) {
                    this.tableController.InitVars();
                }
            }
            this.tableDiskDrive = ((DiskDriveDataTable)(base.Tables["DiskDrive"]));
            if ((initTable == true)) {
                if ((this.tableDiskDrive != null)) {
                    this.tableDiskDrive.InitVars();
                }
            }
            this.tableAggregate = ((AggregateDataTable)(base.Tables["Aggregate"]));
            if ((initTable == true)) {
                if ((this.tableAggregate != null)) {
                    this.tableAggregate.InitVars();
                }
            }
            this.tableRaidGroup = ((RaidGroupDataTable)(base.Tables["RaidGroup"]));
            if ((initTable == true)) {
                if ((this.tableRaidGroup != null)) {
                    this.tableRaidGroup.InitVars();
                }
            }
            this.tableDataManagerBasicsExtract = ((DataManagerBasicsExtractDataTable)(base.Tables["DataManagerBasicsExtract"]));
            if ((initTable == true)) {
                if ((this.tableDataManagerBasicsExtract != null)) {
                    this.tableDataManagerBasicsExtract.InitVars();
                }
            }
            this.tableShelfModule = ((ShelfModuleDataTable)(base.Tables["ShelfModule"]));
            if ((initTable == true)) {
                if ((this.tableShelfModule != null)) {
                    this.tableShelfModule.InitVars();
                }
            }
            this.tableQtree = ((QtreeDataTable)(base.Tables["Qtree"]));
            if ((initTable == true)) {
                if ((this.tableQtree != null)) {
                    this.tableQtree.InitVars();
                }
            }
            this.tableVolume = ((VolumeDataTable)(base.Tables["Volume"]));
            if ((initTable == true)) {
                if ((this.tableVolume != null)) {
                    this.tableVolume.InitVars();
                }
            }
            this.tableLun = ((LunDataTable)(base.Tables["Lun"]));
            if ((initTable == true)) {
                if ((this.tableLun != null)) {
                    this.tableLun.InitVars();
                }
            }
            this.tableIGroup = ((IGroupDataTable)(base.Tables["IGroup"]));
            if ((initTable == true)) {
                if ((this.tableIGroup != null)) {
                    this.tableIGroup.InitVars();
                }
            }
            this.tableLunMapping = ((LunMappingDataTable)(base.Tables["LunMapping"]));
            if ((initTable == true)) {
                if ((this.tableLunMapping != null)) {
                    this.tableLunMapping.InitVars();
                }
            }
            this.tableCard = ((CardDataTable)(base.Tables["Card"]));
            if ((initTable == true)) {
                if ((this.tableCard != null)) {
                    this.tableCard.InitVars();
                }
            }
            this.tableStack = ((StackDataTable)(base.Tables["Stack"]));
            if ((initTable == true)) {
                if ((this.tableStack != null)) {
                    this.tableStack.InitVars();
                }
            }
            this.tableSwitch = ((SwitchDataTable)(base.Tables["Switch"]));
            if ((initTable == true)) {
                if ((this.tableSwitch != null)) {
                    this.tableSwitch.InitVars();
                }
            }
            this.tableBridge = ((BridgeDataTable)(base.Tables["Bridge"]));
            if ((initTable == true)) {
                if ((this.tableBridge != null)) {
                    this.tableBridge.InitVars();
                }
            }
            this.tableShelfChannelMapping = ((ShelfChannelMappingDataTable)(base.Tables["ShelfChannelMapping"]));
            if ((initTable == true)) {
                if ((this.tableShelfChannelMapping != null)) {
                    this.tableShelfChannelMapping.InitVars();
                }
            }
            this.relationFK_StorageSystem_Shelf = this.Relations["FK_StorageSystem_Shelf"];
            this.relationFK_StorageSystem_Controller = this.Relations["FK_StorageSystem_Controller"];
            this.relationFK_StorageSystem_DiskDrive = this.Relations["FK_StorageSystem_DiskDrive"];
            this.relationFK_Controller_DiskDrive = this.Relations["FK_Controller_DiskDrive"];
            this.relationFK_RaidGroup_DiskDrive = this.Relations["FK_RaidGroup_DiskDrive"];
            this.relationFK_Shelf_DiskDrive = this.Relations["FK_Shelf_DiskDrive"];
            this.relationFK_Controller_Aggregate = this.Relations["FK_Controller_Aggregate"];
            this.relationFK_Aggregate_RaidGroup = this.Relations["FK_Aggregate_RaidGroup"];
            this.relationFK_Shelf_ShelfModule = this.Relations["FK_Shelf_ShelfModule"];
            this.relationFK_Volume_Qtree = this.Relations["FK_Volume_Qtree"];
            this.relationFK_Controller_Volume = this.Relations["FK_Controller_Volume"];
            this.relationFK_Aggregate_Volume = this.Relations["FK_Aggregate_Volume"];
            this.relationFK_Volume_Lun = this.Relations["FK_Volume_Lun"];
            this.relationFK_Qtree_Lun = this.Relations["FK_Qtree_Lun"];
            this.relationFK_Controller_IGroup = this.Relations["FK_Controller_IGroup"];
            this.relationFK_LunMapping_Lun = this.Relations["FK_LunMapping_Lun"];
            this.relationFK_IGroup_LunMapping = this.Relations["FK_IGroup_LunMapping"];
            this.relationFK_Controller_Card = this.Relations["FK_Controller_Card"];
            this.relationFK_StorageSystem_Stack = this.Relations["FK_StorageSystem_Stack"];
            this.relationStack_Shelf = this.Relations["Stack_Shelf"];
            this.relationStorageSystem_Bridge = this.Relations["StorageSystem_Bridge"];
            this.relationController_ShelfChannelMapping = this.Relations["Controller_ShelfChannelMapping"];
            this.relationController_Switch = this.Relations["Controller_Switch"];
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitClass() {
            this.DataSetName = "PortableModel";
            this.Prefix = "";
            this.Namespace = "http://tempuri.org/PortableConfigurationDataSet.xsd";
            this.EnforceConstraints = true;
            this.SchemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
            this.tableStorageSystem = new StorageSystemDataTable();
            base.Tables.Add(this.tableStorageSystem);
            this.tableShelf = new ShelfDataTable();
            base.Tables.Add(this.tableShelf);
            this.tableController = new ControllerDataTable();
            base.Tables.Add(this.tableController);
            this.tableDiskDrive = new DiskDriveDataTable();
            base.Tables.Add(this.tableDiskDrive);
            this.tableAggregate = new AggregateDataTable();
            base.Tables.Add(this.tableAggregate);
            this.tableRaidGroup = new RaidGroupDataTable();
            base.Tables.Add(this.tableRaidGroup);
            this.tableDataManagerBasicsExtract = new DataManagerBasicsExtractDataTable();
            base.Tables.Add(this.tableDataManagerBasicsExtract);
            this.tableShelfModule = new ShelfModuleDataTable();
            base.Tables.Add(this.tableShelfModule);
            this.tableQtree = new QtreeDataTable();
            base.Tables.Add(this.tableQtree);
            this.tableVolume = new VolumeDataTable();
            base.Tables.Add(this.tableVolume);
            this.tableLun = new LunDataTable();
            base.Tables.Add(this.tableLun);
            this.tableIGroup = new IGroupDataTable();
            base.Tables.Add(this.tableIGroup);
            this.tableLunMapping = new LunMappingDataTable();
            base.Tables.Add(this.tableLunMapping);
            this.tableCard = new CardDataTable();
            base.Tables.Add(this.tableCard);
            this.tableStack = new StackDataTable();
            base.Tables.Add(this.tableStack);
            this.tableSwitch = new SwitchDataTable();
            base.Tables.Add(this.tableSwitch);
            this.tableBridge = new BridgeDataTable();
            base.Tables.Add(this.tableBridge);
            this.tableShelfChannelMapping = new ShelfChannelMappingDataTable();
            base.Tables.Add(this.tableShelfChannelMapping);
            global::System.Data.ForeignKeyConstraint fkc;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_StorageSystem_Shelf", new global::System.Data.DataColumn[] {
                        this.tableStorageSystem.StorageSystemIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableShelf.StorageSystemIdColumn});
            this.tableShelf.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_StorageSystem_Controller", new global::System.Data.DataColumn[] {
                        this.tableStorageSystem.StorageSystemIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableController.StorageSystemIdColumn});
            this.tableController.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_StorageSystem_DiskDrive", new global::System.Data.DataColumn[] {
                        this.tableStorageSystem.StorageSystemIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableDiskDrive.StorageSystemIdColumn});
            this.tableDiskDrive.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Controller_DiskDrive", new global::System.Data.DataColumn[] {
                        this.tableController.ControllerIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableDiskDrive.OwningControllerIdColumn});
            this.tableDiskDrive.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_RaidGroup_DiskDrive", new global::System.Data.DataColumn[] {
                        this.tableRaidGroup.RaidGroupIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableDiskDrive.RaidGroupIdColumn});
            this.tableDiskDrive.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Shelf_DiskDrive", new global::System.Data.DataColumn[] {
                        this.tableShelf.ShelfIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableDiskDrive.ShelfIdColumn});
            this.tableDiskDrive.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Controller_Aggregate", new global::System.Data.DataColumn[] {
                        this.tableController.ControllerIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableAggregate.ControllerIdColumn});
            this.tableAggregate.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Aggregate_RaidGroup", new global::System.Data.DataColumn[] {
                        this.tableAggregate.AggregateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableRaidGroup.AggregateIdColumn});
            this.tableRaidGroup.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Shelf_ShelfModule", new global::System.Data.DataColumn[] {
                        this.tableShelf.ShelfIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableShelfModule.ShelfIdColumn});
            this.tableShelfModule.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Volume_Qtree", new global::System.Data.DataColumn[] {
                        this.tableVolume.VolumeIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableQtree.VolumeIdColumn});
            this.tableQtree.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Controller_Volume", new global::System.Data.DataColumn[] {
                        this.tableController.ControllerIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableVolume.ControllerIdColumn});
            this.tableVolume.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Aggregate_Volume", new global::System.Data.DataColumn[] {
                        this.tableAggregate.AggregateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableVolume.AggregateIdColumn});
            this.tableVolume.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Volume_Lun", new global::System.Data.DataColumn[] {
                        this.tableVolume.VolumeIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableLun.VolumeIdColumn});
            this.tableLun.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Qtree_Lun", new global::System.Data.DataColumn[] {
                        this.tableQtree.QtreeIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableLun.QtreeIdColumn});
            this.tableLun.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Controller_IGroup", new global::System.Data.DataColumn[] {
                        this.tableController.ControllerIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableIGroup.ControllerIdColumn});
            this.tableIGroup.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_LunMapping_Lun", new global::System.Data.DataColumn[] {
                        this.tableLun.LunIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableLunMapping.LunIdColumn});
            this.tableLunMapping.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_IGroup_LunMapping", new global::System.Data.DataColumn[] {
                        this.tableIGroup.IGroupIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableLunMapping.IGroupIdColumn});
            this.tableLunMapping.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Controller_Card", new global::System.Data.DataColumn[] {
                        this.tableController.ControllerIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableCard.ControllerIdColumn});
            this.tableCard.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_StorageSystem_Stack", new global::System.Data.DataColumn[] {
                        this.tableStorageSystem.StorageSystemIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableStack.StorageSystemIdColumn});
            this.tableStack.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            this.relationFK_StorageSystem_Shelf = new global::System.Data.DataRelation("FK_StorageSystem_Shelf", new global::System.Data.DataColumn[] {
                        this.tableStorageSystem.StorageSystemIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableShelf.StorageSystemIdColumn}, false);
            base.Relations.Add(this.relationFK_StorageSystem_Shelf);
            this.relationFK_StorageSystem_Controller = new global::System.Data.DataRelation("FK_StorageSystem_Controller", new global::System.Data.DataColumn[] {
                        this.tableStorageSystem.StorageSystemIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableController.StorageSystemIdColumn}, false);
            base.Relations.Add(this.relationFK_StorageSystem_Controller);
            this.relationFK_StorageSystem_DiskDrive = new global::System.Data.DataRelation("FK_StorageSystem_DiskDrive", new global::System.Data.DataColumn[] {
                        this.tableStorageSystem.StorageSystemIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableDiskDrive.StorageSystemIdColumn}, false);
            base.Relations.Add(this.relationFK_StorageSystem_DiskDrive);
            this.relationFK_Controller_DiskDrive = new global::System.Data.DataRelation("FK_Controller_DiskDrive", new global::System.Data.DataColumn[] {
                        this.tableController.ControllerIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableDiskDrive.OwningControllerIdColumn}, false);
            base.Relations.Add(this.relationFK_Controller_DiskDrive);
            this.relationFK_RaidGroup_DiskDrive = new global::System.Data.DataRelation("FK_RaidGroup_DiskDrive", new global::System.Data.DataColumn[] {
                        this.tableRaidGroup.RaidGroupIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableDiskDrive.RaidGroupIdColumn}, false);
            base.Relations.Add(this.relationFK_RaidGroup_DiskDrive);
            this.relationFK_Shelf_DiskDrive = new global::System.Data.DataRelation("FK_Shelf_DiskDrive", new global::System.Data.DataColumn[] {
                        this.tableShelf.ShelfIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableDiskDrive.ShelfIdColumn}, false);
            base.Relations.Add(this.relationFK_Shelf_DiskDrive);
            this.relationFK_Controller_Aggregate = new global::System.Data.DataRelation("FK_Controller_Aggregate", new global::System.Data.DataColumn[] {
                        this.tableController.ControllerIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableAggregate.ControllerIdColumn}, false);
            base.Relations.Add(this.relationFK_Controller_Aggregate);
            this.relationFK_Aggregate_RaidGroup = new global::System.Data.DataRelation("FK_Aggregate_RaidGroup", new global::System.Data.DataColumn[] {
                        this.tableAggregate.AggregateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableRaidGroup.AggregateIdColumn}, false);
            base.Relations.Add(this.relationFK_Aggregate_RaidGroup);
            this.relationFK_Shelf_ShelfModule = new global::System.Data.DataRelation("FK_Shelf_ShelfModule", new global::System.Data.DataColumn[] {
                        this.tableShelf.ShelfIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableShelfModule.ShelfIdColumn}, false);
            base.Relations.Add(this.relationFK_Shelf_ShelfModule);
            this.relationFK_Volume_Qtree = new global::System.Data.DataRelation("FK_Volume_Qtree", new global::System.Data.DataColumn[] {
                        this.tableVolume.VolumeIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableQtree.VolumeIdColumn}, false);
            base.Relations.Add(this.relationFK_Volume_Qtree);
            this.relationFK_Controller_Volume = new global::System.Data.DataRelation("FK_Controller_Volume", new global::System.Data.DataColumn[] {
                        this.tableController.ControllerIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableVolume.ControllerIdColumn}, false);
            base.Relations.Add(this.relationFK_Controller_Volume);
            this.relationFK_Aggregate_Volume = new global::System.Data.DataRelation("FK_Aggregate_Volume", new global::System.Data.DataColumn[] {
                        this.tableAggregate.AggregateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableVolume.AggregateIdColumn}, false);
            base.Relations.Add(this.relationFK_Aggregate_Volume);
            this.relationFK_Volume_Lun = new global::System.Data.DataRelation("FK_Volume_Lun", new global::System.Data.DataColumn[] {
                        this.tableVolume.VolumeIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableLun.VolumeIdColumn}, false);
            base.Relations.Add(this.relationFK_Volume_Lun);
            this.relationFK_Qtree_Lun = new global::System.Data.DataRelation("FK_Qtree_Lun", new global::System.Data.DataColumn[] {
                        this.tableQtree.QtreeIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableLun.QtreeIdColumn}, false);
            base.Relations.Add(this.relationFK_Qtree_Lun);
            this.relationFK_Controller_IGroup = new global::System.Data.DataRelation("FK_Controller_IGroup", new global::System.Data.DataColumn[] {
                        this.tableController.ControllerIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableIGroup.ControllerIdColumn}, false);
            base.Relations.Add(this.relationFK_Controller_IGroup);
            this.relationFK_LunMapping_Lun = new global::System.Data.DataRelation("FK_LunMapping_Lun", new global::System.Data.DataColumn[] {
                        this.tableLun.LunIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableLunMapping.LunIdColumn}, false);
            base.Relations.Add(this.relationFK_LunMapping_Lun);
            this.relationFK_IGroup_LunMapping = new global::System.Data.DataRelation("FK_IGroup_LunMapping", new global::System.Data.DataColumn[] {
                        this.tableIGroup.IGroupIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableLunMapping.IGroupIdColumn}, false);
            base.Relations.Add(this.relationFK_IGroup_LunMapping);
            this.relationFK_Controller_Card = new global::System.Data.DataRelation("FK_Controller_Card", new global::System.Data.DataColumn[] {
                        this.tableController.ControllerIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableCard.ControllerIdColumn}, false);
            base.Relations.Add(this.relationFK_Controller_Card);
            this.relationFK_StorageSystem_Stack = new global::System.Data.DataRelation("FK_StorageSystem_Stack", new global::System.Data.DataColumn[] {
                        this.tableStorageSystem.StorageSystemIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableStack.StorageSystemIdColumn}, false);
            base.Relations.Add(this.relationFK_StorageSystem_Stack);
            this.relationStack_Shelf = new global::System.Data.DataRelation("Stack_Shelf", new global::System.Data.DataColumn[] {
                        this.tableStack.StackIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableShelf.StackIdColumn}, false);
            base.Relations.Add(this.relationStack_Shelf);
            this.relationStorageSystem_Bridge = new global::System.Data.DataRelation("StorageSystem_Bridge", new global::System.Data.DataColumn[] {
                        this.tableStorageSystem.StorageSystemIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableBridge.StorageSystemIdColumn}, false);
            base.Relations.Add(this.relationStorageSystem_Bridge);
            this.relationController_ShelfChannelMapping = new global::System.Data.DataRelation("Controller_ShelfChannelMapping", new global::System.Data.DataColumn[] {
                        this.tableController.ControllerIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableShelfChannelMapping.ControllerIdColumn}, false);
            base.Relations.Add(this.relationController_ShelfChannelMapping);
            this.relationController_Switch = new global::System.Data.DataRelation("Controller_Switch", new global::System.Data.DataColumn[] {
                        this.tableController.ControllerIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableSwitch.ControllerIdColumn}, false);
            base.Relations.Add(this.relationController_Switch);
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeStorageSystem() {
            return false;
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeShelf() {
            return false;
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeController() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializeDiskDrive() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private bool ShouldSerializeAggregate() {
            return false;
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeRaidGroup() {
            return false;
        }
    }
}
#pragma warning restore 1591
