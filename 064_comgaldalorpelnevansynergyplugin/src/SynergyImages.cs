/*
 * Keeps one shared image list whose 36 entries are named through the index calls in init, plus an
 * enum that names positions in that list. The list is loaded from the resource stream stored for
 * SynergyForm's designer list, so both lists show the same icons. init must run before use: it
 * builds the list once, and later calls do nothing. The setTreeViewImages overloads attach this
 * single list to every image slot they fill on a standard TreeView or a TreeViewAdv. If init has
 * not run, those slots receive null.
 */
using System.Windows.Forms;
using System.Drawing;
using Syncfusion.Windows.Forms.Tools;
using System.ComponentModel;

namespace com.galdalor.pelnevan.synergy.pluginAPI
{
    public class SynergyImages
    {
        // use this method SynergyImages.init() to be sure that the image list is initilized before use
		public static ImageList myPortfolioImages = null;

		public enum MyPortfolioImage
		{
			/// <summary>
			/// Each value is an index into myPortfolioImages. Moving one means changing the
			/// matching SetKeyName line in init and in the designer's list.
			/// </summary>
			Cog = 0,
			Server = 1,
			Database = 2,
			HardDiskDrive = 3,
			Calculator = 4,
            TraditionalCol = 5,
            Aggregate = 6,
            FlexVol = 7,
            Lun = 8, 
            PinBlack = 9,
            PinRed = 10,
            PinBlue = 11,
            PinGreen = 12,
            MetaLun = 13, 
            PieChart = 14,
            LineGraph = 15,
            FolderClosed = 16,
            FolderOpen = 17,
            TriangleBlue = 18,
            PencilDocument = 19,
            Appointment = 20,
            FloppyDrive = 21,
            UserGroup = 22,
            Stopwatch = 23,
            ReportPieChart = 24,
            /// <summary>
            /// Index 25 carries the same file name as UserGroup's index 22.
            /// </summary>
            WorldWideWeb = 26,
            OfficeBlock = 27,
            User = 28,
            HardHatMale = 29,
            WhiteCoatMale = 30,
            Spy = 31,
            Note = 32,
            GreenCheck = 33,
            Tree = 34,
            SDS = 35,
            // Names the later plug-ins (QuickPlatformSelector, the importer) use for the same images.
            Cog0 = Cog,
            Appliance = Server,
            Dataset = Database
        };

        public SynergyImages()
        {
        }

        // Provides the global method init that initializes the image lists.
        public static void init() {
            // The null check makes repeat calls do nothing, so any caller can call init before
            // using the list.
            if (myPortfolioImages == null) {
                // this code is needed since we generated the image list through the UI
                ComponentResourceManager resources = new ComponentResourceManager(typeof(SynergyForm));
                myPortfolioImages = new ImageList();
                myPortfolioImages.ImageStream = ((ImageListStreamer)(resources.GetObject("MyPortfolioImageList.ImageStream")));
                myPortfolioImages.TransparentColor = Color.Transparent;
                // Keys are set by position, and each index must be below the number of images in
                // the stream, or SetKeyName throws ArgumentOutOfRangeException.
                myPortfolioImages.Images.SetKeyName(0, "Cog 2 16 h p.png");
                myPortfolioImages.Images.SetKeyName(1, "Server 16 h p.png");
                myPortfolioImages.Images.SetKeyName(2, "Database 16 h p.png");
                myPortfolioImages.Images.SetKeyName(3, "Hard Disk Drive 16 h p.png");
                myPortfolioImages.Images.SetKeyName(4, "Calculator 16 h p.png");
                myPortfolioImages.Images.SetKeyName(5, "TraditionalVol 16x16.png");
                myPortfolioImages.Images.SetKeyName(6, "Aggregate 16x16.png");
                myPortfolioImages.Images.SetKeyName(7, "FlexVol 16x16.png");
                myPortfolioImages.Images.SetKeyName(8, "Lun 16x16.png");
                myPortfolioImages.Images.SetKeyName(9, "Pin Black 16 h p.png");
                myPortfolioImages.Images.SetKeyName(10, "Pin Red 16 h p.png");
                myPortfolioImages.Images.SetKeyName(11, "Pin Blue 16 h p.png");
                myPortfolioImages.Images.SetKeyName(12, "Pin Green 16 h p.png");
                myPortfolioImages.Images.SetKeyName(13, "MetaLun 16x16.png");
                myPortfolioImages.Images.SetKeyName(14, "Pie Chart 3-way Split 16 h p.png");
                myPortfolioImages.Images.SetKeyName(15, "Line Graph 16 h p.png");
                myPortfolioImages.Images.SetKeyName(16, "Folder Closed Flat 16 n i32.ico");
                myPortfolioImages.Images.SetKeyName(17, "Folder Open Flat 16 n i32.ico");
                myPortfolioImages.Images.SetKeyName(18, "Triangle Blue 16 h p.png");
                myPortfolioImages.Images.SetKeyName(19, "Pencil and Document 16 h p.png");
                myPortfolioImages.Images.SetKeyName(20, "Appointment 16 h p.png");
                myPortfolioImages.Images.SetKeyName(21, "Floppy Disk Drive 16 h p.png");
                myPortfolioImages.Images.SetKeyName(22, "User Group 1 16 h p.png");
                myPortfolioImages.Images.SetKeyName(23, "Stopwatch 16 h p.png");
                myPortfolioImages.Images.SetKeyName(24, "Report - Pie Chart 16 h p.png");
                myPortfolioImages.Images.SetKeyName(25, "User Group 1 16 h p.png");
                myPortfolioImages.Images.SetKeyName(26, "World Wide Web 16 h p.png");
                myPortfolioImages.Images.SetKeyName(27, "Office Block 16 h p.png");
                myPortfolioImages.Images.SetKeyName(28, "User 3 16 h p.png");
                myPortfolioImages.Images.SetKeyName(29, "Hard Hat Male 16 h p.png");
                myPortfolioImages.Images.SetKeyName(30, "White Coat Male 16 h p.png");
                myPortfolioImages.Images.SetKeyName(31, "Spy with Hat 16 h p.png");
                myPortfolioImages.Images.SetKeyName(32, "Note 16 h p.png");
                myPortfolioImages.Images.SetKeyName(33, "GreenCheckmark.png");
                myPortfolioImages.Images.SetKeyName(34, "Tree.png");
                myPortfolioImages.Images.SetKeyName(35, "SDS16x16.png");                              
            }
        }

        /// <summary>
        /// Uses the list for both node images and state images, so a state index here also means a
        /// MyPortfolioImage value.
        /// </summary>
        public static void setTreeViewImages(TreeView tv) {
            tv.ImageList = myPortfolioImages;
            tv.StateImageList = myPortfolioImages;
        }

        /// <summary>
        /// TreeViewAdv takes four lists (left, right, node state and state), and all of them get
        /// the same shared list, so any image index in any slot means a MyPortfolioImage value.
        /// </summary>
        public static void setTreeViewImages(TreeViewAdv tv) {
            tv.LeftImageList = myPortfolioImages;
            tv.RightImageList = myPortfolioImages;
            tv.NodeStateImageList = myPortfolioImages; 
            tv.StateImageList = myPortfolioImages;
        }
				
    }
}
