using System.Drawing;
using System.Windows.Forms;

namespace com.galdalor.pelnevan.synergy.plugins.common
{
    /// <summary>
    /// A TabControl whose tab strip can be hidden, so that a wizard can switch its pages in code,
    /// and whose tab captions can be given as one list.
    /// </summary>
    public class TabControlEx : TabControl
    {
        private bool bShowTabs = true;
        private Size szTabItems;
        private string[] strTabLabels;

        /// <summary>
        /// False flattens the tab strip to nothing; the pages are then chosen with SelectTab.
        /// </summary>
        public bool ShowTabs
        {
            get { return this.bShowTabs; }
            set
            {
                if (value == this.bShowTabs)
                    return;
                this.bShowTabs = value;
                if (value)
                {
                    this.Appearance = TabAppearance.Normal;
                    this.SizeMode = TabSizeMode.Normal;
                    this.ItemSize = this.szTabItems;
                }
                else
                {
                    this.szTabItems = this.ItemSize;
                    this.Appearance = TabAppearance.FlatButtons;
                    this.SizeMode = TabSizeMode.Fixed;
                    this.ItemSize = new Size(0, 1);
                }
            }
        }

        /// <summary>
        /// Captions of the pages in order; null leaves the pages' own captions.
        /// </summary>
        public string[] TabLabels
        {
            get { return this.strTabLabels; }
            set
            {
                this.strTabLabels = value;
                if (value != null)
                {
                    for (int i = 0; i < value.Length && i < this.TabPages.Count; i++)
                        this.TabPages[i].Text = value[i];
                }
            }
        }
    }
}
