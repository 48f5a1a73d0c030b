// Stand-in for Syncfusion.Windows.Forms.Tools (Syncfusion Essential Tools for Windows Forms): the
// advanced tree, combo box and tab controls, each the nearest Windows Forms control with the few
// extra properties the code sets.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
    public class ComboBoxAdv : ComboBox
    {
    }

    public class TreeViewAdv : TreeView
    {
        /// <summary>Images drawn left of the node text; the stand-in shows them as the tree's node images.</summary>
        public ImageList LeftImageList
        {
            get { return ImageList; }
            set { ImageList = value; }
        }

        public ImageList RightImageList { get; set; }

        public ImageList NodeStateImageList { get; set; }
    }

    public class TreeNodeAdv : TreeNode
    {
        public int NoChildrenImgIndex { get; set; }

        public int ClosedImgIndex { get; set; }

        public int OpenImgIndex { get; set; }

        public int[] LeftImageIndices { get; set; }

        public string HelpText
        {
            get { return ToolTipText; }
            set { ToolTipText = value; }
        }

        public Color TextColor
        {
            get { return ForeColor; }
            set { ForeColor = value; }
        }
    }

    public class TabControlAdv : TabControl, ISupportInitialize
    {
        public Color FixedSingleBorderColor { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class TabPageAdv : TabPage
    {
        public Color TabForeColor
        {
            get { return ForeColor; }
            set { ForeColor = value; }
        }

        public bool ThemesEnabled { get; set; }
    }
}
