using System.Xml;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.Model.Portability;
using GaldaLor.Synergy.Plugin.Interfaces;

namespace com.galdalor.pelnevan.synergy.pluginAPI
{
    /// <summary>
    /// Node for Data section of Portfolio
    /// </summary>
    /// <remarks></remarks>
    public class MyPortfolioDataRootNode : MyPortfolioNode
    {
        /// <summary>
        /// What tag name to look for in XML
        /// </summary>
        /// <remarks></remarks>
        internal const string XML_TAG_NAME = "DataRootNode";

        /// <summary>
        /// What tag name for the Selections Data Container (used in multiple places)
        /// </summary>
        /// <remarks></remarks>
        internal const string SELECTIONS_XML_TAG_NAME = "UserSelections";

        /// <summary>
        /// What tag name for the Results Data Container (used in multiple places)
        /// </summary>
        /// <remarks></remarks>
        internal const string RESULTS_XML_TAG_NAME = "Results";

        /// <summary>
        /// Private flag used to allow us to enforce direct children until initialization is complete.
        /// </summary>
        /// <remarks></remarks>
        private bool bInitDone;

        /// <summary>
        /// Holder for all stuff about the saved model state for this node
        /// </summary>
        /// <remarks></remarks>
        private SavedPortableModel spcModel;

        /// <summary>
        /// Cached parent element for the location, only used if location is non-null
        /// </summary>
        /// <remarks></remarks>
        private MyPortfolioLocation mplParent;

        /// <summary>
        /// Backing field for the location of this Data Instance
        /// </summary>
        /// <remarks></remarks>
        private MyPortfolioLocation mplLocation;

        /// <summary>
        /// Constructor.  Initializes some basic properties.
        /// </summary>
        /// <remarks></remarks>
        internal MyPortfolioDataRootNode(MyPortfolioNode nodeParent, ISynergyPlugin plugin)
            : base(nodeParent)
        {
            // Must be false before init runs, because AllowChildren reads it while the three child
            // nodes are attached.
            this.bInitDone = false;

            this.spcModel = null;

            this.mplParent = null;
            this.mplLocation = null;

            // Both constructors must stay in step with the two init overloads. The accessors below
            // expect the same three children from either one.
            this.init(plugin);
        }

        /// <summary>
        /// Constructor.  Initializes some basic properties.
        /// </summary>
        /// <remarks></remarks>
        internal MyPortfolioDataRootNode(MyPortfolioNode nodeParent, IPlugin plugin)
            : base(nodeParent)
        {
            this.bInitDone = false;

            this.spcModel = null;

            this.mplParent = null;
            this.mplLocation = null;

            this.init(plugin);
        }

        /// <summary>
        /// This stuff happens for both constructors, not too much now, but a lot potential here in the future.
        /// </summary>
        /// <remarks></remarks>
        protected void init(ISynergyPlugin plugin = null)
        {
            // With a null plugin the label is left as the base class set it.
            if (plugin != null)
                this.Label = plugin.getPluginName();

            this.ImageIndex = 4;
            this.SelectedImageIndex = this.ImageIndex;

            MyPortfolioNode oneNode;
            // Specifications, UserSelections and Results are later found by tag name. Changing
            // these tags breaks the Specifications, UserSelections and Results accessors.
            oneNode = new MyPortfolioDataSpecifications(this, plugin);

            oneNode = new MyPortfolioDataContainer(this, SELECTIONS_XML_TAG_NAME, 0);
            oneNode.Label = My.Resources.Resources.LBL_DATA_SELECTIONS;

            oneNode = new MyPortfolioDataContainer(this, RESULTS_XML_TAG_NAME, 4);
            oneNode.Label = My.Resources.Resources.LBL_DATA_RESULTS;

            // From here on AllowChildren is false, so no further direct children can be added.
            this.bInitDone = true;
        }

        /// <summary>
        /// This stuff happens for both constructors, not too much now, but a lot potential here in the future.
        /// </summary>
        /// <remarks></remarks>
        protected void init(IPlugin plugin)
        {
            if (plugin != null)
                this.Label = plugin.Name;

            this.ImageIndex = 4;
            this.SelectedImageIndex = this.ImageIndex;

            MyPortfolioNode oneNode;
            oneNode = new MyPortfolioDataSpecifications(this, plugin);

            oneNode = new MyPortfolioDataContainer(this, SELECTIONS_XML_TAG_NAME, 0);
            oneNode.Label = My.Resources.Resources.LBL_DATA_SELECTIONS;

            oneNode = new MyPortfolioDataContainer(this, RESULTS_XML_TAG_NAME, 4);
            oneNode.Label = My.Resources.Resources.LBL_DATA_RESULTS;

            this.bInitDone = true;
        }

        /// <summary>
        /// Provide access to the locator for this specific data node in the application.
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks>Null if no location can be found.</remarks>
        public MyPortfolioLocation Location
        {
            get { return this.mplLocation; }
            set { this.mplLocation = value; }
        }

        /// <summary>
        /// Provide access to the locaator for this specific data node's parent
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks>Null if no parent or we cannot find a parent's location</remarks>
        public MyPortfolioLocation ParentLocation
        {
            get
            {
                MyPortfolioLocation theLocale = null;
                MyPortfolioNode parentNode = null;

                // Without a Location, or with a Location that has no node or whose node has no
                // parent, the result is null and the cache is cleared.
                if ((this.Location != null) && (this.Location.PorfolioNode != null))
                    parentNode = this.Location.PorfolioNode.Parent;

                // no parent for us until we have a location first
                if (parentNode == null)
                {
                    this.mplParent = null;
                }
                else
                {
                    // check for parent change
                    if ((this.mplParent != null) && (this.mplParent.PorfolioNode != parentNode))
                        this.mplParent = null;

                    // did we need to setup a locator, or reset it?
                    if (this.mplParent == null)
                        this.mplParent = new MyPortfolioLocation(parentNode);
                }
                // The cached locator is rebuilt only when the parent node changes. Repeated calls
                // with the same parent return the same instance.
                return this.mplParent;
            }
        }


        /// <summary>
        /// Allow direct access to the authoritative flag on the Specifications instance
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool Authoritative
        {
            // This throws NullReferenceException if there is no Specifications child.
            get { return this.Specifications.AuthoritativeResult; }
            set { this.Specifications.AuthoritativeResult = value; }
        }


        /// <summary>
        /// This node does not allow children directly. (thus you cannot add data to this folder)
        /// </summary>
        /// <value></value>
        /// <remarks></remarks>
        public override bool AllowChildren { get {return ! this.bInitDone; } }

        /// <summary>
        /// Return the Specifications object node if it exists
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks>Nothing</remarks>
        public MyPortfolioDataSpecifications Specifications
        {
            // This is a direct cast. A missing child gives null, and a child of another type with
            // this tag throws InvalidCastException.
            get { return (MyPortfolioDataSpecifications)this.FindChildNodeByTagName("Specifications", false); }
        }

        public MyPortfolioDataContainer UserSelections
        {
            get { return (MyPortfolioDataContainer)this.FindChildNodeByTagName(SELECTIONS_XML_TAG_NAME, false); }
        }

        public MyPortfolioDataContainer Results
        {
            get { return (MyPortfolioDataContainer)this.FindChildNodeByTagName(RESULTS_XML_TAG_NAME, false); }
        }

        /// <summary>
        /// Allow access through our saver class to the given model saved in this node.  The model is what can persist.
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public PortableModel Model
        {
            get
            {
                PortableModel model = null;
                if (this.spcModel != null) model = this.spcModel.PortableModel;
                return model;
            }
            set
            {
                // Assigning null drops the saved state entirely, so nothing is written to XML
                // afterwards.
                if (value == null)
                {
                    this.spcModel = null;

                }
                else
                {
                    if (this.spcModel == null)
                    {
                        this.spcModel = new SavedPortableModel(value);
                    }
                    else
                    {
                        // A new SavedPortableModel is built only when the given model is not the
                        // one already held. Setting the same instance again keeps the existing
                        // saved state.
                        if (value != this.spcModel.PortableModel)
                        {
                            // if we had a model already set them replace it completely
                            //    e.g. clone into our saved state rather than old school object pointer magic
                            this.spcModel = new SavedPortableModel(value);
                        }
                        else
                        {
                            // go ahead and keep the one we have regardless of contents to save a little 
                            // bit of cpu and memory cycles and time doing compression.  we know we should
                            // only call get on this when the model isn't selected anywhere already so 
                            // those compression bytes can be thrown away to save time.
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Abstract requirement by underlying base class to provide the tag this node uses
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        internal override string XmlTagName
        {
            get { return XML_TAG_NAME; }
        }

        /// <summary>
        /// Indexer used to determine if a given node is a valid parent for a DataRootNode
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks>This is MyPortfolioFolder, MyPortfolioSolution, MyPortfolioRoot</remarks>
        [System.Runtime.CompilerServices.IndexerName("isValidParent")]
        public override bool this[MyPortfolioNode destParentNode]
        {
            get
            {
                if ((destParentNode is MyPortfolioFolder) 
                    || (destParentNode is MyPortfolioSolution)
                    || (destParentNode is MyPortfolioRoot))
                    return true;
               
                return false;
            }
        }


        internal override string getXmlProperties(string strIndent = "")
        {
            string xmlString = base.getXmlProperties(strIndent);
            // This reads the Model getter, which returns non-null only when spcModel is set, so
            // spcModel is safe to use below.
            if (this.Model != null)
            {
                // actually only serialize the core portable model
                //    the saved model holds a lot of junk
                byte[] zib = this.spcModel.SavedBytes;
                // Empty or null saved bytes mean no Model element is written.
                if ((zib != null) && (zib.Length > 0))
                {
                    // The saved bytes are compressed again and base64-encoded to fit in XML
                    // element text. initFromXML reverses this with DecompressBase64.
                    string strgzip64 = CompressUtil.CompressBytesToBase64(zib);
                    if (strgzip64 != null)
                        xmlString += this.getXmlProperty("Model", strgzip64, strIndent);

                }
            }
            return xmlString;
        }

        /// <summary>
        /// Reset this node properties from the input XML tree node.
        /// </summary>
        /// <param name="xmlSourceNode"></param>
        /// <remarks></remarks>
        internal override void initFromXML(XmlNode xmlSourceNode)
        {
            base.initFromXML(xmlSourceNode);
            string modelText = XmlUtil.GetChildElementText(xmlSourceNode, "Model", true);
            // With no Model element, the state set by the constructor is kept, which is null.
            if (modelText != null)
            {
                byte[] zipdata = CompressUtil.DecompressBase64(modelText);
                if ((zipdata != null) && (zipdata.Length > 0))
                {
                    // The saved structure is built first. The Model read below is what validates
                    // it.
                    this.spcModel = new SavedPortableModel(zipdata);
                    try
                    {
                        // this may seem redundant, but otherwise we hold a basically invalid model in the saved structure
                        // and we don't actually test it for sanity unless we call model which only happens via direct
                        // caller selection in the UI.
                        if (this.Model == null)
                        {
                            // A model that decodes to null is discarded rather than kept as
                            // unusable saved state.
                            this.spcModel = null;
                        }
                    }
                    catch (PortableModelSanityCheckFailure)
                    {
                        // Only these two exception types are absorbed by dropping the model. Any
                        // other exception from the Model getter propagates to the caller.
                        this.spcModel = null;
                    }
                    catch (System.Data.ConstraintException)
                    {
                        this.spcModel = null;
                    }
                }
            }
        }

    }
}
