using Aspose.Slides;
using com.galdalor.pelnevan.synergy.plugin.util.aspose;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using GaldaLor.Synergy.Bootstrap.ViewModels;
using GaldaLor.Synergy.ViewModels;

namespace GaldaLor.Synergy.PowerpointExporter.Utility
{
    /// <summary>
    /// This class is used to create Powerpoint elements of configuration drawings. 
    /// </summary>
    public class PPTDrawingConceptFactory
    {
        //Used to build the input data for PowerPoint.

        /// <summary>
        /// A model storing the Storage system information.
        /// </summary>
        /// 
        ScenarioModel scenarioModel;

        /// <summary>
        /// Store the shapes that will be used in the drawing template, like controller, shelf, heartbeat, etc.
        /// </summary>
        private Slide resource;
        /// <summary>
        /// Represents the controller in the left hand side.
        /// </summary>
        private Shape controller1;
        /// <summary>
        /// Represents the controller in the right hand side.
        /// </summary>
        private Shape controller2;

        /// <summary>
        /// Util class to deal with Aspose APIs. 
        /// </summary>
        private AsposeSlidesUtil util;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="scenarioModel"></param>
        /// <param name="source"></param>
        public PPTDrawingConceptFactory(ScenarioModel scenarioModel, Presentation source)   
        {
            this.scenarioModel = scenarioModel;

            //The first slide of the template 
            this.resource = source.Slides[0];
            this.controller1 = null;
            this.controller2 = null;

            //util
            this.util = AsposeSlidesUtil.Instance;
        }

        //<-----------------Start of a bunch of functions used to generate the configuration drawing ----------------------->

        /// <summary>
        /// Create the Configuration Drawing Slide
        /// </summary>
        /// <param name="pres"></param>
        public void CreateDrawing(Presentation pres) 
        {
            List<StorageSystem> SSList = scenarioModel.StorageSystems.ToList();
            int start = 3;

            //Slide i + 3 represents the ith SS configuration drawing slide.
            for (int i = 0; i < SSList.Count; i++) 
            {             
                //Create the slide
                pres.CloneSlide(pres.GetSlideByPosition(start + i), start + i);
                Slide s = pres.GetSlideByPosition(start + i);
                //Add components 
                AddComponents(s, SSList.ElementAt(i));
            }

            //Remove the template slide
            pres.Slides.Remove(pres.GetSlideByPosition(start + SSList.Count));
        }

        /// <summary>
        /// Add other components, such as controllers and shelves to the slide based on the storage system.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="ss"></param>
        /// <returns></returns>
        private Slide AddComponents(Slide s, StorageSystem ss)
        {
            // The capacity table is filled before any shapes are added. Controllers must exist
            // before the shelves are processed, because the shelf connectors attach to controller1
            // and controller2.
            GenerateCapacityTable(s, ss);
            HandleControllers(s, ss);          
            ProcessShelves(s, ss, PreprocessShelves(s, ss));
            return s;
        }

        /// <summary>
        /// Adds a component to the slide.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="componentName"></param>
        /// <param name="counter"></param>
        /// <returns></returns>
        public Shape AddComponentToSlide(Slide s, string componentName, int counter)
        {
            // The shape is looked up by name on the template's first slide. Any name not found
            // there, such as an unrecognised shelf or controller model, falls back to the
            // "Generic" shape.
            Shape source = util.FindShape(this.resource, componentName);
            if (source == null) 
            {
                source = util.FindShape(this.resource, "Generic");
            }
            Shape target = s.Shapes.Add(util.SerializeShape(source));
            util.Resize(target, .8);
            // The alternative text is the component name plus a per-slide counter, which keeps
            // repeated components on one slide distinct.
            string alt = string.Format("{0}{1}", componentName, counter);
            target.AlternativeText = alt;
            return target;
        }

        /// <summary>
        /// Add controllers to the slide. The position and the numbers of controllers depend on the storage systems.
        /// 
        /// </summary>
        /// <param name="s"></param>
        /// <param name="ss"></param>
        private void HandleControllers(Slide s, StorageSystem ss) 
        {
            //Counter used to distinguish the components.
            int counter = 0; 
            string controllerInfo;

            // For V-Series only one placeholder controller is drawn, centred, and no heartbeat is
            // added. controller2 is cleared for this slide.
            if (ss.BoundPlatformIfKnown.PlatformModelRow.PlatformFamilyRow.PlatformGroupRow.Name.Equals("V-Series"))
            {
                this.controller2 = null;
                controllerInfo = $"{ss.BoundPlatformIfKnown.PlatformModel}\nV Series Drawing not supported";
                this.controller1 = AddController(s, ss, this.controller1, controllerInfo, counter, .5);
                return;
            }

            if (ss.HasTwoControllers) 
            {
                // With more than one controller per chassis, both controllers share one centred
                // shape. Otherwise they are drawn at one third and two thirds of the slide width.
                if (ss.BoundPlatformIfKnown.PlatformModelRow.ControllerCountPerChassis > 1)
                {
                    controllerInfo = $"{ss.BoundPlatformIfKnown.PlatformModel}\n{ss.Controllers.ElementAt(0).Name}/{ss.Controllers.ElementAt(1).Name}";
                    this.controller1 = AddController(s, ss, this.controller1, controllerInfo, counter, .5);
                    return;
                }

                controllerInfo = $"{ss.BoundPlatformIfKnown.PlatformModel}\n{ss.Controllers.ElementAt(0).Name}";
                this.controller1 = AddController(s, ss, this.controller1, controllerInfo, counter, .333);

                counter++;
                controllerInfo = $"{ss.BoundPlatformIfKnown.PlatformModel}\n{ss.Controllers.ElementAt(1).Name}";
                this.controller2 = AddController(s, ss, this.controller2, controllerInfo, counter, .666);

                ConnectControllers(s, this.controller1, this.controller2);
                return;
            }          

            //SimplexSC or SimplexSA
            controllerInfo = $"{ss.BoundPlatformIfKnown.PlatformModel}\n{ss.Controllers.ElementAt(0).Name}";
            this.controller1 = AddController(s, ss, this.controller1, controllerInfo, counter, .5);       
        }

        /// <summary>
        /// Format the controllers. Including setting the positions and other attributes
        /// The front-end factory.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="ss"></param>
        /// <param name="controller"></param>
        /// <param name="controllerInfo"></param>
        /// <param name="counter"></param>
        /// <param name="backgroundFactor"></param>
        /// <returns></returns>
        private Shape AddController(Slide s, StorageSystem ss, Shape controller, string controllerInfo, int counter, double backgroundFactor)
        {
            string type = Is2000Series(ss.BoundPlatformIfKnown.PlatformModelRow.PlatformFamilyRow.Name, ss);
            controller = AddComponentToSlide(s, type, counter);
            type = controller.AlternativeText;
            // Centres the shape horizontally at the given fraction of the background width; for
            // example, with a width of 5760 and a factor of .5, x = 2880 - Width/2.
            controller.X = (int)(s.Background.Width * backgroundFactor - controller.Width / 2);
            controller.Y = 600;
            // AddInfo places the text box's bottom edge at y, so the label sits directly above the
            // controller.
            AddInfo(s, controllerInfo, Constants.GaldalorGray, controller.X, controller.Y, 12);
            return controller;
        }

        /// <summary>
        /// Preprocess all the shelves before they are added to the slides.<br/>
        /// This is useful to move shelves and then accurately compute the number of shelves in each pile. 
        /// </summary>
        /// <param name="s"></param>
        /// <param name="ss"></param>
        /// <returns></returns>
        private List<Shelf>[] PreprocessShelves(Slide s, StorageSystem ss) 
        {
            List<Shelf> shelves = ss.Shelves.ToList();

            //Current code support FAS, V and E series system.
            if (!ss.IsESeries()) 
            {
                return PreprocessFasAndVseriesShelves(shelves);                
            }		

            return PreprocessEseriesShelves(shelves);
        }	

        /// <summary>
        /// Initialize the shelf stacks.
        /// </summary>
        /// <returns></returns>
        private static List<Shelf>[] InitStacks()                
        {
            // There are six stacks to match the six drawing columns. E-Series uses only the first
            // three.
            List<Shelf>[] stacks = new List<Shelf>[6];
            stacks[0] = new List<Shelf>();
            stacks[1] = new List<Shelf>();
            stacks[2] = new List<Shelf>();
            stacks[3] = new List<Shelf>();
            stacks[4] = new List<Shelf>();
            stacks[5] = new List<Shelf>();

            return stacks;
        }

        /// <summary>
        /// Preprocess shelves for FAS and V series system.
        /// </summary>
        /// <param name="shelves"></param>
        /// <returns></returns>
        private static List<Shelf>[] PreprocessFasAndVseriesShelves(List<Shelf> shelves) 
        {
            List<Shelf>[] stacks = InitStacks();           

            //If the component is external storage devices, we only use them to calculate capacity.
            //As for external enclosures, because there is no slot information for them, we just ignore them.          
            for (int i = 0; i < shelves.Count; i++) 
            {
                Shelf shelf = shelves.ElementAt(i);

                //embedded shelves are ignored. 
                if (shelf.IsEmbedded) 
                {
                    continue;
                }
                //The shelf name is DS14xxx
                if (shelf.ShelfModelIfKnown.ShelfName.StartsWith("DS14")) 
                {
                    // DS14 shelves are split by the type of their first drive. A DS14 shelf with
                    // no drives, or with another type, is dropped from the drawing.
                    if (shelf.Drives.Any() && shelf.Drives.ElementAt(0).PhysicalModelIfKnown.DriveType.Equals("SATA"))
                    {
                        stacks[0].Add(shelf);
                        continue;
                    }

                    if (shelf.Drives.Any() && shelf.Drives.ElementAt(0).PhysicalModelIfKnown.DriveType.Equals("FC"))
                    {
                        stacks[1].Add(shelf);
                        continue;
                    }

                    continue;
                }               

                if (shelf.ShelfModelIfKnown.ShelfName.StartsWith("DS4243")) 
                {
                    stacks[2].Add(shelf);
                    continue;
                }

                if (shelf.ShelfModelIfKnown.ShelfName.StartsWith("DS2246")) 
                {
                    stacks[3].Add(shelf);
                    continue;
                }

                if (shelf.ShelfModelIfKnown.ShelfName.StartsWith("DS4486"))  
                {
                    stacks[4].Add(shelf);
                    continue;
                }

                if (shelf.ShelfModelIfKnown.ShelfName.StartsWith("DS4246"))
                {
                    stacks[5].Add(shelf);
                    continue;
                }

                // Shelves that are not recognised are only logged, so they are left out of the
                // drawing.
                Console.WriteLine("Invalid Shelf: " + shelf.ShelfModelIfKnown.ShelfName);
            }

            return stacks;
        }

        //Same as determine fas e and v
        private static List<Shelf>[] PreprocessEseriesShelves(List<Shelf> shelves) 
        {
            List<Shelf>[] stacks = InitStacks();

            //if the component is external storage devices, we only use them to calculate capacity.
            //Because we do not have the information of the slots, this module ignore them and just print prompt information.
            for (int i = 0; i < shelves.Count; i++) 
            {
                Shelf shelf = shelves.ElementAt(i);

                //embedded shelves are ignored. 
                if (shelf.IsEmbedded) 
                {
                    continue;
                }

                //The shelf name is DE1600XXXX.
                if (shelf.ShelfModelIfKnown.ShelfName.StartsWith("DE1600")) 
                {
                    stacks[0].Add(shelf);
                    continue;
                }              

                if (shelf.ShelfModelIfKnown.ShelfName.StartsWith("DE5600")) 
                {
                    stacks[1].Add(shelf);
                    continue;
                }

                if (shelf.ShelfModelIfKnown.ShelfName.StartsWith("DE6600"))
                {
                    stacks[2].Add(shelf);
                    continue;
                }

                Console.WriteLine("Invalid Shelf: " + shelf.ShelfModelIfKnown.ShelfName);
            }

            return stacks;
        }

        /// <summary>
        /// Get an empty stack from the stack.
        /// </summary>
        /// <param name="stacks"></param>
        /// <returns></returns>
        private int GetEmptyStack(List<Shelf>[] stacks)              
        {
            for (int i = 0; i < stacks.Length; i++)
            { 
                //this stack is empty                 
                if (stacks[i] == null || stacks[i].Count == 0) 
                {                   
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Get the stack that contains more than 4 shelves.
        /// </summary>
        /// <param name="stacks"></param>
        /// <returns></returns>
        private int GetOverflowStack(List<Shelf>[] stacks) 
        {
            for (int i = 0; i < stacks.Length; i++) 
            {
                if (stacks[i] != null && stacks[i].Count > 4)
                { 
                    return i;                
                }
            }

            return -1;

        }

        /// <summary>
        /// Move the extra shelves to the stack represented by empty, from stack represented by overflow. 
        /// </summary>
        /// <param name="overflow"></param>
        /// <param name="empty"></param>
        /// <param name="stacks"></param>
        private void MoveShelf(int overflow, int empty, List<Shelf>[] stacks) 
        {
            // Shelves are moved from the end of the overflowing stack until four remain, so the
            // first four keep their order.
            while (stacks[overflow].Count > 4)
            {                
                stacks[empty].Add(stacks[overflow].ElementAt(stacks[overflow].Count - 1));
                stacks[overflow].RemoveAt(stacks[overflow].Count - 1);
            }
        }
        /// <summary>
        /// Put The none-empty stacks in front of empty stacks.
        /// 
        /// </summary>
        /// <param name="stacks"></param>
        private void ReorganizeStacks(List<Shelf>[] stacks) 
        {
            // Columns are filled in the order 1, 2, 0, 3, 4, 5, which places the first non-empty
            // stacks in the middle-left columns before the leftmost. A non-empty stack may be
            // moved more than once as the loop passes over it again at its new index.
            for (int i = 0; i < stacks.Length; i++)
            {
                List<Shelf> temp = stacks[i];
                if (temp.Count == 0) 
                {
                    continue;
                }

                // Because stacks[i] is replaced with a fresh empty list after each move, a stack
                // already sitting in its target slot is treated as non-empty there and is never
                // moved onto itself.
                if (stacks[1].Count == 0)
                {
                    //Move this temp stack to the empty stack.
                    stacks[1] = temp;
                    stacks[i] = new List<Shelf>();
                    continue;
                }

                if (stacks[2].Count == 0)
                {
                    stacks[2] = temp;
                    stacks[i] = new List<Shelf>();
                    continue;
                }

                if (stacks[0].Count == 0)
                {
                    stacks[0] = temp;
                    stacks[i] = new List<Shelf>();
                    continue;
                }

                if (stacks[3].Count == 0)
                {
                    stacks[3] = temp;
                    stacks[i] = new List<Shelf>();
                    continue;
                }

                if (stacks[4].Count == 0)
                {
                    stacks[4] = temp;
                    stacks[i] = new List<Shelf>();
                    continue;
                }

                if (stacks[5].Count == 0)
                {
                    stacks[5] = temp;
                    stacks[i] = new List<Shelf>();
                    continue;
                }
            }            
        }

        /// <summary>
        /// Add existing shelves to the slide.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="ss"></param>
        /// <param name="stacks"></param>
        private void ProcessShelves(Slide s, StorageSystem ss, List<Shelf>[] stacks)
        {
            string name;
            //To hold the shelf "add" on the slide
            Shape shape = null;
            Shelf shelf;
            //see if the current stack has more than 4 shelves
            bool extraShelf = false;
            //used to distinguish the added components
            int counter = 0;
            //used to indicate the processed stack count, up to 6
            int position = 1;

            //To make sure the left if filled first
            ReorganizeStacks(stacks);
            

            //Create shelves.
            for (int i = 0; i < stacks.Length; i++)
            {
                for (int j = 0; j < stacks[i].Count; j++)
                { 
                    shelf = stacks[i].ElementAt(j);                    
                    name = ConfigureText(shelf.ShelfModelIfKnown.ShelfName, shelf.Drives.Any() ? shelf.Drives.ElementAt(0).PhysicalModelIfKnown.DriveType : string.Empty);

                    // Only the first four shelves of a stack are drawn. For j >= 4, shape still
                    // refers to the fourth shelf's shape, so the later steps reuse it.
                    if (j < 4)
                    {
                        shape = AddComponentToSlide(s, name, counter);
                        counter++;
                        name = shape.AlternativeText;
                        // Columns sit at 1/7 to 6/7 of the slide width, one per stack, so six
                        // stacks fit. Position advances even for an empty stack, which is why
                        // ReorganizeStacks first packs the non-empty stacks together.
                        shape.X = s.Background.Width / 7 * position - shape.Width / 2;
                        // Each drawn shelf overlaps the one above by a sixth of its height. For
                        // example, with a height of 300 the shelves start at 1700, 1950, 2200 and
                        // 2450.
                        shape.Y = 1700 + shape.Height * j * 5 / 6;
                    }
                    //More than four
                    else 
                    {
                        extraShelf = true;
                    }

                    //Connect the first shelf with the controller
                    if (j == 0) 
                    {
                        ConnectShelvesToController(s, shape, this.controller1);
                        //For non 2000 series controllers, we have duplex config, to double connect it.
                        if (ss.BoundPlatformIfKnown.PlatformModelRow.ControllerCountPerChassis == 1 && ss.HasTwoControllers && this.controller2 != null)
                        {
                            ConnectShelvesToController(s, shape, this.controller2);
                        }
                    }

                    //Handle More than 4 case
                    if (extraShelf && j == 4) 
                    {
                        Shape text = AddInfo(s, $"... {stacks[i].Count} ...", Constants.GaldalorGray, 0, shape.Y, 14);
                        text.X = shape.X + (shape.Width - text.Width) / 2;
                        text.Y += text.Height;
                        shape.Y = text.Y + text.Height;
                    }

                    //Add summary
                    if (j < 4 && j == stacks[i].Count - 1 || j == 4)
                    {
                        String shelfModelName = shelf.ShelfModelIfKnown.ShelfName;
                        // DS14 FC shelves are labelled with the combined "DS14-FC" name so that
                        // they can be told apart from DS14 SATA shelves in the summary.
                        if (shelf.ShelfModelIfKnown.ShelfName.StartsWith("DS14") && shelf.Drives.Any() && shelf.Drives.ElementAt(0).PhysicalModelIfKnown.DriveType.Equals("FC"))
                        {
                            shelfModelName = ConfigureText(shelf.ShelfModelIfKnown.ShelfName, shelf.Drives.ElementAt(0).PhysicalModelIfKnown.DriveType);
                        }

                        // Slot count is the per-shelf carrier count multiplied by the number of
                        // shelves in the stack; for example, 6 shelves of 24 slots gives "144 ...
                        // drive slots". The drive type is taken from the first shelf's first drive
                        // only.
                        String Info = $"{stacks[i].Count} {shelfModelName}\n{shelf.ShelfModelIfKnown.CarrierSlotCount * stacks[i].Count} {(shelf.Drives.Any() ? shelf.Drives.ElementAt(0).PhysicalModelIfKnown.DriveType : string.Empty)} drive slots";
                        Shape shelfInfo = AddInfo(s, Info, Constants.GaldalorGray, shape.X, shape.Y, 10);
                        shelfInfo.X = shape.X;
                        shelfInfo.Y = shape.Y + shape.Height;
                    }
                }

                position++;
            }            
        }

        /// <summary>
        /// Add information as a shape to the slide.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="text"></param>
        /// <param name="color"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="fontSize"></param>
        /// <returns></returns>
        public Shape AddInfo(Slide s, string text, Color color, int x, int y, int fontSize)
        {
            // The initial size and place are placeholders. FitShapeToText resizes the box, and the
            // position is set afterwards from the fitted height.
            Aspose.Slides.Rectangle shape = s.Shapes.AddRectangle(50, 50, 1000, 500);
            shape.LineFormat.ShowLines = false;
            TextFrame tf = shape.AddTextFrame(text);
            tf.AnchorText = AnchorText.Center;
            tf.WrapText = false;
            tf.FitShapeToText = true;
            Portion p = tf.Paragraphs[0].Portions[0];
            p.FontHeight = (short)fontSize;
            p.FontBold = true;
            p.FontColor = color;

            shape.X = x;
            // y is the bottom edge of the text, not the top.
            shape.Y = y - shape.Height;

            return shape;
        }

        /// <summary>
        /// Change the name to better show on the slide (devide the group drive type from the raw drive type.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private string ConfigureText(string model, string type)
        {
            if (model.StartsWith("DS14"))
            {
                return "DS14-" + type;
            }

            if (model.StartsWith("DS4243") || model.StartsWith("DS4246") || model.StartsWith("DS4486"))
            {
                // The DS4243, DS4246 and DS4486 families share one "DS4243-" resource name, and
                // MSATA is drawn as SATA.
                return "DS4243-" + ("MSATA".Equals(type) ? "SATA" : type);
            }
            return model;
        }


        //<--------------------------This module is for drive capacities -------------------------->

        /// <summary>
        /// Generate the Capacity Table. based on 
        /// data from Desktop. 
        /// </summary>
        /// <param name="s"></param>
        /// <param name="ss"></param>
        private void GenerateCapacityTable(Slide s, StorageSystem ss) 
        {
            //Factory methods are separated from VMs.
            DriveSummaryFactory factory = new DriveSummaryFactory(ss);
            var summary = factory.DiskDriveCapacitySummary;
            List<string[]> summaryList = new List<string[]>();

            var driveList = summary.ToList();
            for (int i = 0; i < driveList.Count; i++) 
            {
                string[] pair = new string[2];
                var drive = driveList.ElementAt(i);
                pair[0] = $"{drive.DriveDescription} Usable Capacity";
                // The "00.00" format pads to at least two integer digits and always shows two
                // decimals, so 5.1 prints as "05.10" and 123.456 as "123.46".
                string tb = $"{((decimal)(Units.WrappedDecimal)(Units.TiB)drive.EstimatedUsableCapacity_TiB):00.00} TiB";
                // The TiB value is converted to TB before formatting, so this figure is larger
                // than the TiB figure by about 1.0995 (1 TiB = 2^40 bytes, 1 TB = 10^12 bytes); 10
                // TiB prints as "10.00 TiB/10.99 TB".
                decimal tib = (decimal)(Units.WrappedDecimal)(Units.TB)(Units.TiB)drive.EstimatedUsableCapacity_TiB;
                string tg = $"{tib:00.00} TB";
                string dec = $"{tb}/{tg}";
                pair[1] = dec;
                summaryList.Add(pair);
            }                            

            //Fill the table. 
            //"Usable Capacity" represents the table name.           
            util.SetSlideTableContents(s, "<_Usable Capacity>", summaryList);
        }

        /// <summary>
        /// FAS2000 series controllers are differetn from others
        /// </summary>
        /// <param name="model"></param>
        /// <param name="ss"></param>
        /// <returns></returns>
        private string Is2000Series(string model, StorageSystem ss)
        {           
            if (model.Equals("FAS2000"))
            {
                if (ss.BoundPlatformIfKnown.PlatformModelRow.Name.EndsWith("HA"))
                {
                    // Drops a trailing "HA" (two characters) so that the HA and non-HA variants
                    // map to the same resource shape.
                    return ss.BoundPlatformIfKnown.PlatformModelRow.Name.Substring(0, ss.BoundPlatformIfKnown.PlatformModelRow.Name.Length - 2);
                }
                else
                {
                    return ss.BoundPlatformIfKnown.PlatformModelRow.Name;
                }
            }
            return model;
        }

        /// <summary>
        /// Connect two controllers, when a storage system has duplex controllers.
        /// 
        /// </summary>
        /// <param name="s"></param>
        /// <param name="controller1"></param>
        /// <param name="controller2"></param>
        private void ConnectControllers(Slide s, Shape controller1, Shape controller2)
        {
            //Horizontal line
            CreateConnector(s, ConnectorType.Straight, controller1, 3, controller2, 1);
            AddHeartBeat(s, controller1, controller2);
        }

        /// <summary>
        /// Connect shelves to controllers.When a storage system has duplex controllers, shelves will be connected to every controller.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="shelf"></param>
        /// <param name="controller"></param>
        private void ConnectShelvesToController(Slide s, Shape shelf, Shape controller) 
        {
            CreateConnector(s, ConnectorType.Straight, controller, 2, shelf, 0);                        
        }

        /// <summary>
        /// Add a indicator when a storage system is composed of duplex controllers.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="controller1"></param>
        /// <param name="controller2"></param>
        private void AddHeartBeat(Slide s, Shape controller1, Shape controller2) 
        {
            //Add heart beat
            Shape heartBeat = AddComponentToSlide(s, "Heartbeat", 0);
            //Set heart beat position
            heartBeat.X = (controller1.X + controller2.X + controller2.Width) / 2 - heartBeat.Width / 2;
            // The heartbeat is centred vertically on controller1.
            heartBeat.Y = (controller1.Height - heartBeat.Height) / 2 + controller1.Y;
        }

        //<-------------------- This module generates the internal line connection utilities ----------------->

        /// <summary>
        /// All connectors used in CWPCs are Uni-connection. shapes can only have a in or out line.
        /// This function will more accurately align lines real time.
        /// </summary>
        /// <param name="slide"></param>
        /// <param name="type"></param>
        /// <param name="shape1"></param>
        /// <param name="connPoint1"></param>
        /// <param name="shape2"></param>
        /// <param name="connPoint2"></param>
        /// <returns></returns>
        internal Connector CreateConnector(Slide slide, Aspose.Slides.ConnectorType type, Shape shape1, int connPoint1, Shape shape2, int connPoint2)
        {
            // The endpoints are placeholders, since ConnectBegin and ConnectEnd re-anchor the
            // connector to the shapes.
            Connector connector = slide.Shapes.AddConnector(type, new Point(500, 500), new Point(1000, 1000));

            try
            {
                connector.ConnectBegin(shape1, connPoint1);
                connector.ConnectEnd(shape2, connPoint2);
                connector.LineFormat.ForeColor = Constants.GaldalorSkyBlue;
                connector.LineFormat.Width = 2.0;
            }
            catch (PptEditException)
            {
                Console.WriteLine("Failed to connect shapes {0} to {1}", shape1, shape2);
                slide.Shapes.Remove(connector);
                return null;
            }

            return connector;
        }
    }
}
