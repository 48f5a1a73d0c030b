using System;

namespace com.galdalor.pelnevan.synergy.pluginAPI
{
    /// <summary>
    /// Data Container  for My Portfolio
    /// </summary>
    /// <remarks></remarks>
    public class MyPortfolioDataContainer : MyPortfolioNode
    {
        /// <summary>
        /// XML Tag name for the container
        /// </summary>
        /// <remarks></remarks>
        private string strXmlTag;

        /// <summary>
        /// Constructor.  Initializes some basic properties.
        /// </summary>
        /// <remarks></remarks>
        public MyPortfolioDataContainer(MyPortfolioNode nodeParent, string strTag, Int32 nImageIndex)
            : base(nodeParent)
        {
            this.strXmlTag = string.Empty;
            this.strXmlTag = strTag;
            this.ImageIndex = nImageIndex;
            // The image does not change when the node is selected.
            this.SelectedImageIndex = this.ImageIndex;
        }

        /// <summary>
        /// Return the XML tag name given to the constructor.
        /// </summary>
        /// <remarks></remarks>
        internal override string XmlTagName
        {
            get { return this.strXmlTag; }
        }

        /// <summary>
        /// Folders allowed here.
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks>True</remarks>
        public override bool AllowFolders
        {
            get { return true; }
        }

        /// <summary>
        /// Solutions allowed here, as long as we are not in anything but folders and root already.
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks>We cannot have a solution under another soltuion</remarks>
        public override bool AllowSolutions
        {
            // go up path to root, see if anyone in path is a solution if so, we are here.
            get
            {
                bool bValue = true;
                // The walk starts at the parent, so this node's own type is never checked.
                for (MyPortfolioNode oneNode = this.Parent; oneNode != null; oneNode = oneNode.Parent)
                {
                    // This is an exact type match, so only a MyPortfolioSolution ancestor blocks.
                    // A node with no ancestors allows solutions.
                    if (oneNode.GetType() == typeof(MyPortfolioSolution))
                    {
                        bValue = false;
                        break;
                    }
                }
                return bValue;
            }
        }
    }

}
