using System.Xml;
using GaldaLor.Synergy.Common;

namespace com.galdalor.pelnevan.synergy.pluginAPI
{
    /// <summary>
    /// My Portfolio Folder class
    /// </summary>
    /// <remarks></remarks>
    public class MyPortfolioFolder : MyPortfolioDataContainer
    {
        /// <summary>
        /// What is used as a tag name in XML for this node.
        /// </summary>
        /// <remarks></remarks>
        internal const string XML_TAG_NAME = "Folder";
        /// <summary>
        /// Used as an XML tag that can exist under a XML_TAG_NAME that indicates the node is SYstem Only.
        /// </summary>
        /// <remarks></remarks>
        internal const string SYSTEM_FOLDER_TAG_NAME = "SystemFolder";

        /// <summary>
        /// When this flag is true, the folder is only usable as a system folder.  
        /// This means the user cannot add/remove/or modify the folder.
        /// </summary>
        /// <remarks>This is used to super impose a new set of folders over the users My Portfolio for system
        /// initiated moving of pieces without requiring any change to the user's real folders in MP</remarks>
        private bool bSystemFolder;

        /// <summary>
        /// Initialize the folder node base values
        /// </summary>
        /// <remarks></remarks>
        public MyPortfolioFolder(MyPortfolioNode nodeParent, bool bSystemFolder = false)
            : base(nodeParent, XML_TAG_NAME, 16)
        {
            this.bSystemFolder = bSystemFolder;
            // A folder shows image 16 normally and image 17 when selected.
            this.SelectedImageIndex = 17;
        }

        /// <summary>
        /// Is this a system folder (true) or is it a user folder (false)
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool SystemFolder
        {
            get { return this.bSystemFolder; }
            set { this.bSystemFolder = value; }
        }

        /// <summary>
        /// Reset this node properties from the input XML tree node.
        /// </summary>
        /// <param name="xmlSourceNode"></param>
        /// <remarks></remarks>
        internal override void initFromXML(XmlNode xmlSourceNode)
        {
            base.initFromXML(xmlSourceNode);
            bool bIsSystem = false;
            // The flag is overwritten only when the SystemFolder element is present. Otherwise it
            // keeps the value passed to the constructor.
            if (XmlUtil.GetChildElementBoolean(xmlSourceNode, SYSTEM_FOLDER_TAG_NAME, ref bIsSystem))
            {
                this.bSystemFolder = bIsSystem;
            }
        }

        /// <summary>
        /// Return XML for this node, called recursivley
        /// </summary>
        /// <param name="strIndent"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        internal override string getXmlProperties(string strIndent = "")
        {
            string xmlString = base.getXmlProperties(strIndent);
            // The element is written only when true. A reader that finds no element keeps the
            // constructor default, which is false unless the caller passed true.
            if (this.bSystemFolder)
                xmlString += this.getXmlProperty(SYSTEM_FOLDER_TAG_NAME, bool.TrueString, strIndent);

            return xmlString;
        }
        /// <summary>
        /// Check for allowable parent node (Folder or Root)
        /// </summary>
        /// <param name="parentNode"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        [System.Runtime.CompilerServices.IndexerName("isValidParent")]
        public override bool this[MyPortfolioNode parentNode]
        {
            // A system folder returns false for every parent, so no move target is ever valid for
            // it.
            get
            {
                // all system folders are read only to users and cannot be moved.
                if (this.SystemFolder) return false;

                // all user folders can be moved both here and there 
                if ((parentNode is MyPortfolioRoot) || (parentNode is MyPortfolioFolder)) return true;

                // we can move into a solution only if no other solution lies below it
                if (parentNode is MyPortfolioSolution)
                {
                    // The lookup is by the type's Name string with the second argument true. Any
                    // match rules out this solution as a parent.
                    if (parentNode.FindChildNodeByType(typeof(MyPortfolioSolution).Name, true) != null)
                    {
                        return false;
                    }
                    return true;
                }

                // Data roots, data containers and appointments are never valid parents for a
                // folder.
                return false;
            }
        }


    }
}
