/*
 * Builds one slide per storage system from a template presentation, using the first slide of a
 * separate source presentation as a library of shapes looked up by name. CreateDrawing clones the
 * template slide once per system, and AddComponents fills each copy: first the usable capacity
 * table, then the controller shapes, then the stacks of disk shelves. HandleControllers stores the
 * controller shapes in fields that ProcessShelves reads to draw connectors, so the controllers
 * must be placed before the shelves on every slide. Shelves are sorted into six stacks by shelf
 * model, moved toward fixed slide columns, then drawn up to four per column with a count label and
 * a drive slot summary.
 */
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using com.galdalor.pelnevan.synergy.plugin.util.aspose;
using System.Linq;
using GaldaLor.Synergy.BootStrap;
using Aspose.Slides;
using GaldaLor.Synergy.Model.Building;
using Units = GaldaLor.Synergy.CommonMath.Units;

namespace GaldaLor.Synergy.PowerpointExporter.Utility {
    public class PPTDrawingConceptFactory {
        private ScenarioModel scenarioModel;
        /// <summary>
        /// First slide of the source presentation; AddComponentToSlide copies shapes from it by
        /// name.
        /// </summary>
        private Slide resource;
        /// <summary>
        /// Set by HandleControllers for the slide being built and read by ProcessShelves when
        /// connecting each stack's first shelf.
        /// </summary>
        private Shape controller1, controller2;
        private AsposeSlidesUtil util;

        public PPTDrawingConceptFactory(ScenarioModel scenarioModel, Presentation source) {
            this.scenarioModel = scenarioModel;
            resource = source.Slides [0];
            controller1 = controller2 = null;
            util = AsposeSlidesUtil.Instance;
        }

        public void CreateDrawing(Presentation pres) {      
            List<StorageSystem> ss = scenarioModel.StorageSystems.ToList<StorageSystem>();
            int insertPosition = 3;

            for (int i = 0; i < ss.Count; ++i) {
                // Cloning the slide at 3+i into position 3+i leaves the filled copy at 3+i and
                // pushes the untouched template one position on. With two systems the template
                // ends at position 5, which is the slide removed after the loop. With no systems
                // the template at 3 is removed.
                pres.CloneSlide(pres.GetSlideByPosition(insertPosition + i), insertPosition + i);
                Slide s = pres.GetSlideByPosition(insertPosition + i);
                AddComponents(s, ss.ElementAt(i));
            }
            pres.Slides.Remove(pres.GetSlideByPosition(insertPosition + ss.Count));
        }

        private Slide AddComponents(Slide s, StorageSystem ss) {
            // The order matters: HandleControllers must set controller1/controller2 before
            // ProcessShelves connects shelves to them.
            GenerateCapacityTable(s, ss);

            HandleControllers(s, ss);

            ProcessShelves(s, ss, PreprocessShelves(s, ss));

            return s;
        }

        public Shape AddComponentToSlide(Slide s, string componentName, int counter) {
            // Falls back to the "Generic" shape when the source slide has no shape with this name,
            // so unknown models still draw something.
            Shape template = util.FindShape(resource, componentName);
            if (template == null) template = util.FindShape(resource, "Generic");   // Cannot find the component        
            Shape component = s.Shapes.Add(util.SerializeShape(template));

            util.Resize(component, 0.8);
            // The counter makes names unique per kind within a slide, e.g. "Heartbeat0".
            string uniqueName = String.Format("{0}{1}", componentName, counter);
            component.AlternativeText = uniqueName;   // Sets the name for the shape that will appear in grouped objects dropdown in PowerPoint
            return component;
        }    

        private void HandleControllers(Slide s, StorageSystem ss) {
            int counter = 0;
            string controllerInfo;

            // Four layouts: a V-Series placeholder, one shape for two controllers in a single
            // chassis, two shapes at one third and two thirds of the width joined by a connector,
            // or one centred controller.
            if (ss.BoundPlatformIfKnown.PlatformModelRow.PlatformFamilyRow.PlatformGroupRow.Name.Equals("V-Series")) {
                controllerInfo = String.Format("{0}\nV Series Drawing not supported", ss.BoundPlatformIfKnown.PlatformModel);
                controller1 = AddController(s, ss, controller1, controllerInfo, counter, 0.5);
                controller2 = null;
                return;
            }

            if (ss.HasTwoControllers) {
                if (ss.BoundPlatformIfKnown.PlatformModelRow.ControllerCountPerChassis > 1) {
                    // Both controller names share one label, e.g. "model\nname1/name2".
                    controllerInfo = String.Format("{0}\n{1}/{2}", ss.BoundPlatformIfKnown.PlatformModel, ss.Controllers.ElementAt(0).Name, ss.Controllers.ElementAt(1).Name);
                    controller1 = AddController(s, ss, controller1, controllerInfo, counter, 0.5);
                    return;
                } else {
                    controllerInfo = String.Format("{0}\n{1}", ss.BoundPlatformIfKnown.PlatformModel, ss.Controllers.ElementAt(0).Name);
                    controller1 = AddController(s, ss, controller1, controllerInfo, counter, 0.333);
                    ++counter;

                    controllerInfo = String.Format("{0}\n{1}", ss.BoundPlatformIfKnown.PlatformModel, ss.Controllers.ElementAt(1).Name);
                    controller2 = AddController(s, ss, controller2, controllerInfo, counter, 0.666);

                    ConnectControllers(s, controller1, controller2);
                    return;
                }
            }
            controllerInfo = String.Format("{0}\n{1}", ss.BoundPlatformIfKnown.PlatformModel, ss.Controllers.ElementAt(0).Name);
            controller1 = AddController(s, ss, controller1, controllerInfo, counter, 0.5);
        }

        private Shape AddController(Slide s, StorageSystem ss, Shape controller, string controllerInfo, int counter, double backgroundFactor) {
            string modelName = ss.BoundPlatformIfKnown.PlatformModelRow.PlatformFamilyRow.Name;
            // The shape is looked up by platform family name, except that Is2000Series replaces it
            // for the FAS2000 family.
            modelName = Is2000Series(modelName, ss);
            controller = AddComponentToSlide(s, modelName, counter);
            // Centres the shape on a fraction of the slide width: width 5760, factor 0.5 and shape
            // width 1000 give X = 2880 - 500 = 2380.
            controller.X = (int) (s.Background.Width * backgroundFactor - controller.Width / 2);
            controller.Y = 600;
            // AddInfo places the label's bottom edge at controller.Y, so the text sits just above
            // the controller.
            AddInfo(s, controllerInfo, Constants.GaldalorGray, controller.X, controller.Y, 12);
            return controller;
        }

        private List<Shelf>[] PreprocessShelves(Slide s, StorageSystem ss) {
            List<Shelf> shelves = ss.Shelves.ToList<Shelf>();

            // E-Series and non-E-Series systems recognise different shelf model prefixes.
            if (!ss.IsESeries()) {
                return PreprocessFasAndVseriesShelves(shelves);
            }
            return PreprocessEseriesShelves(shelves);
        }

        private static List<Shelf>[] InitStacks() {
            // Six stacks match the six columns ProcessShelves can draw; the E-Series sorting fills
            // only the first three.
            return new List<Shelf>[] { new List<Shelf>(), 
                                                     new List<Shelf>(),  
                                                     new List<Shelf>(), 
                                                     new List<Shelf>(), 
                                                     new List<Shelf>(), 
                                                     new List<Shelf>() };  // DS14-SATA + DS14MK4-SATA, DS14-FC, Each DS4243-X, Each DS2246-X, Each DS4486-X, Each DS4246-FC 
        }

        private static List<Shelf>[] PreprocessFasAndVseriesShelves(List<Shelf> shelves) {
            List<Shelf>[] stacks = InitStacks();
            for (int index = 0; index < shelves.Count; ++index) {
                Shelf shelf = shelves.ElementAt(index);
                // Embedded shelves are skipped and never drawn.
                if (shelf.IsEmbedded)  continue;

                if (shelf.ShelfModelIfKnown.ShelfName.StartsWith("DS14")) {
                    // DS14 shelves are split by their first drive's type; a DS14 shelf with no
                    // drives or another drive type lands in no stack.
                    if (shelf.Drives.Any() && shelf.Drives.ElementAt(0).PhysicalModelIfKnown.DriveType.Equals("SATA")) {
                        stacks[0].Add(shelf);
                    }
                    if (shelf.Drives.Any() && shelf.Drives.ElementAt(0).PhysicalModelIfKnown.DriveType.Equals("FC")) {
                        stacks[1].Add(shelf);
                    }
                } else if (shelf.ShelfModelIfKnown.ShelfName.StartsWith("DS4243")) {
                    stacks[2].Add(shelf);
                } else if (shelf.ShelfModelIfKnown.ShelfName.StartsWith("DS2246")) {
                    stacks[3].Add(shelf);
                } else if (shelf.ShelfModelIfKnown.ShelfName.StartsWith("DS4486")) {
                    stacks[4].Add(shelf);
                } else if (shelf.ShelfModelIfKnown.ShelfName.StartsWith("DS4246")) {
                    stacks[5].Add(shelf);
                } else {
                    // Shelves with an unknown prefix are only logged and left out of the drawing.
                    Console.WriteLine("Invalid Shelf: " + shelf.ShelfModelIfKnown.ShelfName);
                }
            }
            return stacks;
        }

        private static List<Shelf>[] PreprocessEseriesShelves(List<Shelf> shelves) {
            List<Shelf>[] stacks = InitStacks();
            for (int index = 0; index < shelves.Count; ++index) {
                Shelf shelf = shelves.ElementAt(index);

                if (shelf.IsEmbedded) continue;

                if (shelf.ShelfModelIfKnown.ShelfName.StartsWith("DE1600")) {
                    stacks[0].Add(shelf);
                } else if (shelf.ShelfModelIfKnown.ShelfName.StartsWith("DE5600")) {
                    stacks[1].Add(shelf);
                } else if (shelf.ShelfModelIfKnown.ShelfName.StartsWith("DE6600")) {
                    stacks[2].Add(shelf);
                } else {
                    Console.WriteLine("Invalid Shelf: " + shelf.ShelfModelIfKnown.ShelfName);
                }
            }
            return stacks;
        }


        private int GetEmptyStack(List<Shelf>[] stacks) {
            for (int i = 0; i < stacks.Length; ++i) {
                // Returns the index of the first null or empty stack, or -1 when every stack holds
                // shelves.
                if (stacks[i] == null || stacks[i].Count == 0) {
                    return i;
                }
            }
            return -1;
        }

        private int GetOverflowStack(List<Shelf>[] stacks) {
            for (int i = 0; i < stacks.Length; ++i) {
                // Returns the first stack holding more than four shelves, the most ProcessShelves
                // draws, or -1.
                if (stacks[i] != null && stacks[i].Count > 4) {
                    return i;
                }
            }
            return -1;
        }

        private void MoveShelf(int overflow, int empty, List<Shelf>[] stacks) {
            // Moves shelves from the tail of the overflowing stack until it holds four: with 7
            // shelves, shelves 7, 6 and 5 are appended in that order, so they end up reversed in
            // the target.
            while (stacks[overflow].Count > 4) {
                stacks[empty].Add(stacks[overflow].ElementAt(stacks[overflow].Count - 1));
                stacks[overflow].RemoveAt(stacks[overflow].Count - 1);
            }
        }

        private void ReorganizeStacks(List<Shelf>[] stacks) {
            for (int i = 0; i < stacks.Length; ++i) {
                List<Shelf> shelfStack = stacks[i];
                // Each non-empty stack moves into the first empty slot in the order 1, 2, 0, 3, 4,
                // 5, which fixes its column. With shelves only in stacks 3 and 4, stack 3 moves to
                // slot 1 and stack 4 to slot 2. A stack that moved to a higher index can be moved
                // again when the loop reaches it.
                if (shelfStack.Count == 0)  continue;

                if (stacks[1].Count == 0) {
                    stacks[1] = shelfStack;
                    // The moved list is replaced, not cleared, because the same list object now
                    // sits in the new slot.
                    stacks[i] = new List<Shelf>();
                    continue;
                }
                if (stacks[2].Count == 0) {
                    stacks[2] = shelfStack;
                    stacks[i] = new List<Shelf>();
                    continue;
                }
                if (stacks[0].Count == 0) {
                    stacks[0] = shelfStack;
                    stacks[i] = new List<Shelf>();
                    continue;
                }
                if (stacks[3].Count == 0) {
                    stacks[3] = shelfStack;
                    stacks[i] = new List<Shelf>();
                    continue;
                }
                if (stacks[4].Count == 0) {
                    stacks[4] = shelfStack;
                    stacks[i] = new List<Shelf>();
                    continue;
                }
                if (stacks[5].Count == 0) {
                    stacks[5] = shelfStack;
                    stacks[i] = new List<Shelf>();
                    continue;
                }
            }
        }

        private void ProcessShelves(Slide s, StorageSystem ss, List<Shelf>[] stacks) {
            string modelName;
            Shape component = null;
            Shelf shelf;
            bool ellipsisAdded = false;
            int counter = 0, xIncrement = 1;

            ReorganizeStacks(stacks);

            for (int i = 0; i < stacks.Length; ++i) {
                for (int j = 0; j < stacks[i].Count; ++j) {
                    shelf = stacks[i].ElementAt(j);

                    // The drawn shape name is keyed on the first drive's type, or on an empty type
                    // for a shelf with no drives.
                    modelName = ConfigureText(shelf.ShelfModelIfKnown.ShelfName, 
                        shelf.Drives.Any() ? shelf.Drives.ElementAt(0).PhysicalModelIfKnown.DriveType : string.Empty);

                    // Draw only the first shelves of the stack
                    if (j < 4) {
                        component = AddComponentToSlide(s, modelName, counter);
                        ++counter;
                        // Columns are spaced at sevenths of the slide width, starting at 1/7 for
                        // stack 0, and each shape is centred on its column line.
                        component.X = s.Background.Width / 7 * xIncrement - component.Width / 2;
                        // Each shelf overlaps the one above by a sixth of its height: height 300
                        // and j = 2 give Y = 1700 + 3000/6 = 2200.
                        component.Y = 1700 + component.Height * j * 5 / 6; 
                    } else {
                        // Shelves past the fourth are not drawn, so component still refers to the
                        // fourth drawn shape.
                        ellipsisAdded = true;
                    }

                    if (j == 0) {  // Connects the first shelf in the stack with controllers
                        ConnectShelvesToController(s, component, controller1);
                        // With two single-controller chassis, both controllers are wired to the
                        // stack's first shelf.
                        if (ss.BoundPlatformIfKnown.PlatformModelRow.ControllerCountPerChassis == 1 && ss.HasTwoControllers && controller2 != null) {    // e.g. FAS80x0
                            ConnectShelvesToController(s, component, controller2);
                        }
                    }

                    // Add ellipsis and the end of stack
                    if (ellipsisAdded && j == 4) {
                        // The label shows the stack's total shelf count, e.g. "... 7 ...", and is
                        // centred on the last drawn shelf.
                        Shape shelfHeightEllipsis = AddInfo(s, String.Format("... {0} ...", stacks[i].Count), Constants.GaldalorGray, 0, component.Y, 14);
                        shelfHeightEllipsis.X = component.X + (component.Width - shelfHeightEllipsis.Width) / 2;
                        // AddInfo put the label's bottom at the shelf's top. Shifting it down by
                        // its height puts its top there instead.
                        shelfHeightEllipsis.Y += shelfHeightEllipsis.Height;
                        // The last drawn shape's Y is moved to the label's bottom edge, and the
                        // description added next is positioned from it.
                        component.Y = shelfHeightEllipsis.Y + shelfHeightEllipsis.Height;
                    }

                    // Add shelf description at the end of stack (including ellipsis)
                    if ((j < 4 && j == stacks[i].Count - 1) || (j == 4)) {
                        // Group shelves of the same model by drive type and build the slot description text
                        string shelfModel = shelf.ShelfModelIfKnown.ShelfName;
                        // Only DS14 FC stacks get the converted name; all other stacks show the
                        // raw shelf name.
                        if (shelf.ShelfModelIfKnown.ShelfName.StartsWith("DS14") && shelf.Drives.Any() && shelf.Drives.ElementAt(0).PhysicalModelIfKnown.DriveType.Equals("FC")) {
                            shelfModel = ConfigureText(shelf.ShelfModelIfKnown.ShelfName, shelf.Drives.ElementAt(0).PhysicalModelIfKnown.DriveType);
                        }
                        // For example, three shelves with 24 slots each, all SAS, give "3 <shelf
                        // name>\n72 SAS drive slots".
                        string infoText = string.Format("{0} {1}\n{2}", stacks[i].Count, shelfModel, GetDriveSlotDescription(stacks[i]));
                        Shape shelfDescription = AddInfo(s, infoText, Constants.GaldalorGray, component.X, component.Y, 10);

                        // Update position of the info box
                        shelfDescription.X = component.X;
                        // Moved below the shape, since AddInfo placed it above.
                        shelfDescription.Y = component.Y + component.Height;
                    }
                }
                // Advances the column even when the stack is empty, so each stack index keeps a
                // fixed column.
                ++xIncrement;
            }
        }

        private static string GetDriveSlotDescription(List<Shelf> groupedShelvesOfSameShelfModel) {
            // Shelves are grouped by their first drive's type, and shelves with no drives get an
            // empty key. LINQ GroupBy keeps the order in which types first appear.
            var groupedShelvesByDriveType = groupedShelvesOfSameShelfModel.GroupBy((Shelf s) => { return s.Drives.Any() ? s.Drives.First().PhysicalModelIfKnown.DriveType : string.Empty; });
            // Each group's slot count is its shelf count times the TotalDriveCount of its first
            // shelf: two SSD shelves and one SAS shelf of 24 slots give "48 SSD drive slots\n24
            // SAS drive slots".
            return string.Join("\n", groupedShelvesByDriveType.Select((IGrouping<string, Shelf> s) => { return String.Format("{0} {1} drive slots", s.Count() * s.First().ShelfModelIfKnown.TotalDriveCount, s.Key); }));
        }

        // Add the free text to the slide for the given (x, y) position w.r.t upper left corner
        public Shape AddInfo(Slide s, string text, Color color, int x, int y, int fontSize) {
            Aspose.Slides.Rectangle info = s.Shapes.AddRectangle(50, 50, 1000, 500);  // infoBox height and width do not matter here because FitShapeToText = true
            info.LineFormat.ShowLines = false;     //  Turns off graphical representation of a line format in PPT
            TextFrame textFrame = info.AddTextFrame(text); // Specify text
            textFrame.AnchorText = AnchorText.Middle; //Specify anchorType
            textFrame.WrapText = false;
            textFrame.FitShapeToText = true;
            // Font settings are applied only to the first portion of the first paragraph.
            Portion portion = textFrame.Paragraphs [0].Portions [0];
            portion.FontHeight = (short) fontSize;
            portion.FontBold = true;
            portion.FontColor = color;
            info.X = x;
            // The box's bottom edge ends at y; callers that want the text below y move it
            // afterwards.
            info.Y = y - info.Height;            // Text moves upwards
            return info;
        }

        private string ConfigureText(string model, string type) {
            // Maps shelf names to template shape names: every DS14 becomes "DS14-" plus the drive
            // type, and DS4243, DS4246 and DS4486 all use the DS4243 shape.
            if (model.StartsWith("DS14")) {
                return "DS14-" + type;
            }

            if (model.StartsWith("DS4243") || model.StartsWith("DS4246") || model.StartsWith("DS4486")) {
                // For example, ("DS4486", "MSATA") gives "DS4243-SATA", while "FC" gives
                // "DS4243-FC".
                return "DS4243-" + ("MSATA".Equals(type) ? "SATA" : type);
            }
            return model;
        }

        /// <summary>
        /// Use this method to generate the usable capacity table
        /// </summary>
        private void GenerateCapacityTable(Slide s, StorageSystem ss) {
            DriveSummaryFactory capacityfactory = new DriveSummaryFactory(ss);
            ObservableCollection<GroupedDriveCountAndCapacitySummary> usableCap = capacityfactory.DiskDriveCapacitySummary;

            List<string[]> rows = new List<string[]>();
            List<GroupedDriveCountAndCapacitySummary> capsummaries = usableCap.ToList<GroupedDriveCountAndCapacitySummary>();

            for (int i = 0; i < capsummaries.Count; i++) {
                string[] row = new string[2];

                GroupedDriveCountAndCapacitySummary capsummary = capsummaries.ElementAt(i);
                // One row per grouped drive summary: a description cell and a "TiB/TB" capacity
                // cell.
                row[0] = String.Format("{0} {1}", capsummary.DriveDescription, "Usable Capacity");
                // The 00.00 format pads to two integer digits, so 5.5 prints as "05.50 TiB".
                string tibinString = String.Format("{0:00.00} TiB", (decimal)(Units.WrappedDecimal)(Units.TiB)(capsummary.EstimatedUsableCapacity_TiB));
                decimal tbinDecimal = capsummary.MarketedCapacity_TB;
                string tbinString = String.Format("{0:00.00} TB", tbinDecimal);
                string tib_tb = String.Format("{0}/{1}", tibinString , tbinString);
                row[1] = tib_tb;
                rows.Add(row);
            }

            // The rows are written into the table that util locates on the slide by the "<_Usable
            // Capacity>" tag.
            util.SetSlideTableContents(s, "<_Usable Capacity>", rows);
        }

        private string Is2000Series(string model, StorageSystem ss) {
            // For the FAS2000 family, the shape is looked up by model name, with a trailing "HA"
            // removed: "ABCHA" becomes "ABC".
            if (model.Equals("FAS2000")) {
                if (ss.BoundPlatformIfKnown.PlatformModelRow.Name.EndsWith("HA")) {
                    return ss.BoundPlatformIfKnown.PlatformModelRow.Name.Substring(0, ss.BoundPlatformIfKnown.PlatformModelRow.Name.Length - 2);
                }
                return ss.BoundPlatformIfKnown.PlatformModelRow.Name;
            }
            return model;
        }

        private void ConnectControllers(Slide s, Shape controller1, Shape controller2) {
            // A bent connector runs from connection point 3 of the first controller to point 1 of
            // the second.
            CreateConnector(s, ConnectorType.Bent, controller1, 3, controller2, 1);
            AddHeartBeat(s, controller1, controller2);
        }

        private void ConnectShelvesToController(Slide s, Shape shelf, Shape controller) {
            // Joins the controller's connection point 2 to the shelf's connection point 0.
            CreateConnector(s, ConnectorType.Bent, controller, 2, shelf, 0);
        }

        private void AddHeartBeat(Slide s, Shape controller1, Shape controller2) {
            Shape heartbeat = AddComponentToSlide(s, "Heartbeat", 0);
            // X centres the heartbeat on the midpoint between controller1's left edge and
            // controller2's right edge: 1600, 3600, width 600 and heartbeat width 200 give
            // (1600 + 4200) / 2 - 100 = 2800.
            heartbeat.X = (controller1.X + controller2.X + controller2.Width) / 2 - heartbeat.Width / 2;
            // Centres the heartbeat vertically on controller1.
            heartbeat.Y = (controller1.Height - heartbeat.Height) / 2 + controller1.Y;
        }

        internal Connector CreateConnector(Slide slide, ConnectorType type, Shape shape1, int connPoint1, Shape shape2, int connPoint2) {
            // The start and end points only place the connector until ConnectBegin and ConnectEnd
            // attach it to the shapes.
            Connector connector = slide.Shapes.AddConnector(type, new System.Drawing.Point(500, 500), new System.Drawing.Point(1000, 1000));
            try {
                connector.ConnectBegin(shape1, connPoint1);
                connector.ConnectEnd(shape2, connPoint2);
                connector.LineFormat.ForeColor = Constants.GaldalorSkyBlue;
                connector.LineFormat.Width = 2;
            } catch (PptEditException) {
                // If connecting fails, the connector stays on the slide unattached and without the
                // blue colour or width, and is still returned.
                Console.WriteLine("Failed to connect shapes {0} to {1}", shape1, shape2);
            }
            return connector;
        }
    }
}
