/*
 * Models a solution node in the portfolio tree whose metadata (IDs, state, customer, creator,
 * publisher, dates and a dev flag) is held as fifteen MyPortfolioSolutionData nodes under a
 * separate metadata container that has Persist turned off. Typed properties read and write those
 * nodes by XML tag through findSolutionData, keeping each node's display label and its stored text
 * in step; dates are stored as Unix seconds and shown as short date and time. initFromXML loads
 * matching child tags, URL-decoding the flagged fields, then fills defaults; getXmlProperties
 * writes the nodes back as child tags, URL-encoding the same fields.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Syncfusion.Windows.Forms.Tools;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.BootStrap;

namespace com.galdalor.pelnevan.synergy.pluginAPI
{
    //============================================
    // MyPortfolioSolution
    //============================================
    public class MyPortfolioSolution : MyPortfolioDataContainer
    {
        // ***** constants *****

         public const string STATE_WORKING = "Working";
         /// <summary>
         /// Values for SolutionState; initFromXML falls back to Working when a loaded solution has
         /// no state.
         /// </summary>
         public const string STATE_AS_SOLD = "As Sold";
         public const string STATE_AS_BUILT = "As Built";
       
        internal const String XML_TAG_NAME = "Solution";                                // for MP root...
        internal const String MP_SOLUTION_NODETYPE = "MyPortfolioSolution";

        /// <summary>
        /// These names serve both as element names read and written in the XML and as the keys
        /// findSolutionData matches ordinally, so renaming one stops saved values from loading into
        /// their property.
        /// </summary>
        internal const String SOLUTION_ID_TAG_NAME = "SolutionID";                      // for solution container
        internal const String COPIED_FROM_SOLUTION_ID_TAG_NAME = "CopiedFromSolutionID";
        internal const String SOLUTION_STATE_TAG_NAME = "SolutionState";
        internal const String CUSTOMER_NAME_TAG_NAME = "CustomerName";
        internal const String OPPORTUNITY_ID_TAG_NAME = "OpportunityID";
        internal const String ACTIVATION_ID_TAG_NAME = "ActivationID";
        internal const String FRAMEWORK_VERSION_TAG_NAME = "FrameworkVersion";
        internal const String CREATED_BY_TAG_NAME = "CreatedBy";
        internal const String CREATED_BY_FULLNAME_TAG_NAME = "CreatedByFullName";
        internal const String CREATED_DATE_TAG_NAME = "CreatedDate";
        internal const String PUBLISHED_BY_TAG_NAME = "PublishedBy";
        internal const String PUBLISHED_BY_FULLNAME_TAG_NAME = "PublishedByFullName";
        internal const String PUBLISHED_DATE_TAG_NAME = "PublishedDate";
        internal const String PUBLISHER_EMAIL_TAG_NAME = "PublisherEmail";
        internal const String DEV_DATA = "DevData";

        // ***** fields and properties *****

        private MyPortfolioDataContainer mpdcMetaData = null;

        /// <summary>
        /// Creates all metadata nodes up front, so every property has a node to read and write
        /// before any XML is loaded; until initFromXML runs, the string getters return empty
        /// strings.
        /// </summary>
        public MyPortfolioSolution(MyPortfolioNode nodeParent)
            : base(nodeParent, XML_TAG_NAME, 18)
        {
            NodeType = MP_SOLUTION_NODETYPE;

            // This container holds the data nodes and is the only place findSolutionData searches;
            // Persist is turned off here and on each data node, and the values reach the XML
            // through getXmlProperties instead.
            mpdcMetaData = new MyPortfolioDataContainer(this, "", 0);
            mpdcMetaData.Label = My.Resources.Resources.LBL_SOLUTION_METADATA;
            mpdcMetaData.Persist = false;

            // One node per tag, each given mpdcMetaData as parent, whose Children findSolutionData
            // searches; mpNode only receives each new node. A true fourth argument marks customer
            // name, opportunity ID and both full names for URL encoding on save and decoding on
            // load, and the full-name nodes reuse the created-by and published-by label resources.
            MyPortfolioNode mpNode = new MyPortfolioSolutionData(mpdcMetaData, SOLUTION_ID_TAG_NAME, My.Resources.Resources.LBL_SOLUTION_ID);
            mpNode = new MyPortfolioSolutionData(mpdcMetaData, COPIED_FROM_SOLUTION_ID_TAG_NAME, My.Resources.Resources.LBL_COPIED_FROM_SOLUTION);
            mpNode = new MyPortfolioSolutionData(mpdcMetaData, SOLUTION_STATE_TAG_NAME, My.Resources.Resources.LBL_SOLUTION_STATE);
            mpNode = new MyPortfolioSolutionData(mpdcMetaData, CUSTOMER_NAME_TAG_NAME, My.Resources.Resources.LBL_CUSTOMER_NAME, true);
            mpNode = new MyPortfolioSolutionData(mpdcMetaData, OPPORTUNITY_ID_TAG_NAME, My.Resources.Resources.LBL_OPPORTUNITY_ID, true);
            mpNode = new MyPortfolioSolutionData(mpdcMetaData, ACTIVATION_ID_TAG_NAME, My.Resources.Resources.LBL_ACTIVATION_ID);
            mpNode = new MyPortfolioSolutionData(mpdcMetaData, FRAMEWORK_VERSION_TAG_NAME, My.Resources.Resources.LBL_FRAMEWORK_VERSION);
            mpNode = new MyPortfolioSolutionData(mpdcMetaData, CREATED_BY_TAG_NAME, My.Resources.Resources.LBL_CREATED_BY);
            mpNode = new MyPortfolioSolutionData(mpdcMetaData, CREATED_BY_FULLNAME_TAG_NAME, My.Resources.Resources.LBL_CREATED_BY, true);
            mpNode = new MyPortfolioSolutionData(mpdcMetaData, CREATED_DATE_TAG_NAME, My.Resources.Resources.LBL_CREATED_DATE);
            mpNode = new MyPortfolioSolutionData(mpdcMetaData, PUBLISHED_BY_TAG_NAME, My.Resources.Resources.LBL_PUBLISHED_BY);
            mpNode = new MyPortfolioSolutionData(mpdcMetaData, PUBLISHED_BY_FULLNAME_TAG_NAME, My.Resources.Resources.LBL_PUBLISHED_BY, true);
            mpNode = new MyPortfolioSolutionData(mpdcMetaData, PUBLISHED_DATE_TAG_NAME, My.Resources.Resources.LBL_PUBLISHED_DATE);
            mpNode = new MyPortfolioSolutionData(mpdcMetaData,PUBLISHER_EMAIL_TAG_NAME,My.Resources.Resources.LBL_PUBLISHER_EMAIL);
            mpNode = new MyPortfolioSolutionData(mpdcMetaData, DEV_DATA, My.Resources.Resources.LBL_DEV_DATA);
        }

        //--------------------------------------------
        // indexer: isValidParent for darwing tree connecting lines
        //--------------------------------------------

        [System.Runtime.CompilerServices.IndexerName("isValidParent")]
        public override Boolean this[MyPortfolioNode parentNode]
        {

            // A solution may sit directly under the portfolio root, or under a folder whose
            // AllowSolutions is set; any other parent, including another solution, yields false.
            get
            {
                if (parentNode is MyPortfolioRoot) return true;
                if ((parentNode is MyPortfolioFolder) & parentNode.AllowSolutions) return true;
                return false;
            }
        }

        //--------------------------------------------
        // public properties
        //--------------------------------------------

        public String SolutionID
        {
            // Each string property goes through getDataValue and setDataValue keyed by its tag
            // constant, with the same text used as label and stored value; because getDataValue
            // never returns null, callers can use Length on the result.
            get { return getDataValue(SOLUTION_ID_TAG_NAME); }
            set { setDataValue(SOLUTION_ID_TAG_NAME, value, value); }                   // not for encoded data
        }

        public String CopiedFromSolutionID
        {
            get { return getDataValue(COPIED_FROM_SOLUTION_ID_TAG_NAME); }
            set { setDataValue(COPIED_FROM_SOLUTION_ID_TAG_NAME, value, value); }       // not for encoded data
        }

        public String SolutionState
        {
            get { return getDataValue(SOLUTION_STATE_TAG_NAME); }
            set { setDataValue(SOLUTION_STATE_TAG_NAME, value, value); }                // not for encoded data
        }

        public String CustomerName
        {
            get { return getDataValue(CUSTOMER_NAME_TAG_NAME); }
            set { setDataValue(CUSTOMER_NAME_TAG_NAME, value, value); }                 // not for encoded data
        }

        public String OpportunityID
        {
            get { return getDataValue(OPPORTUNITY_ID_TAG_NAME); }
            set { setDataValue(OPPORTUNITY_ID_TAG_NAME, value, value); }                // not for encoded data
        }

        public String ActivationID
        {
            get { return this.getDataValue(ACTIVATION_ID_TAG_NAME); }
            set { this.setDataValue(ACTIVATION_ID_TAG_NAME, value, value); }            // not for encoded data
        }

        public String FrameworkVersion
        {
            get { return this.getDataValue(FRAMEWORK_VERSION_TAG_NAME); }
            set { this.setDataValue(FRAMEWORK_VERSION_TAG_NAME, value, value); }        // not for encoded data
        }

        public String CreatedBy
        {
            get { return this.getDataValue(CREATED_BY_TAG_NAME); }
            set { this.setDataValue(CREATED_BY_TAG_NAME, value, value); }               // not for encoded data
        }

        public String CreatedByFullName
        {
            get { return this.getDataValue(CREATED_BY_FULLNAME_TAG_NAME); }
            set { this.setDataValue(CREATED_BY_FULLNAME_TAG_NAME, value, value); }      // not for encoded data
        }

        public DateTime CreatedDate
        {
            // The stored text is Unix seconds; an empty or unparsable value such as "abc" leaves n
            // at 0, so a missing date reads as ConvertFromUnixTime(0) instead of failing.
            get 
            {
                int n;
                String strValue = this.getDataValue(CREATED_DATE_TAG_NAME);
                n = 0;
                int.TryParse(strValue, out n);
                return TimeUtil.ConvertFromUnixTime(n);
            }
            // Stores whole Unix seconds as text and sets a readable label; the initial ToString
            // label is always replaced below.
            set 
            {
                String label = value.ToString();
                int n;
                DateTime dt = value;
                // The checked cast makes a time whose rounded seconds fall outside the int range
                // throw OverflowException instead of wrapping.
                n = checked((int)Math.Round(TimeUtil.ConvertToUnixTime(dt)));
                // A result of 0 is stored as "0" with an empty label, which is how a cleared date
                // looks; any other value is shown as short date, two spaces, then short time.
                if (n == 0)
                {
                    label = "";
                }
                else
                {
                    label = dt.ToShortDateString() + "  " + dt.ToShortTimeString();
                }
                this.setDataValue(CREATED_DATE_TAG_NAME, label, n.ToString());  // not of encoded data
            }
        }

        public String PublishedBy
        {
            get { return this.getDataValue(PUBLISHED_BY_TAG_NAME); }
            set { this.setDataValue(PUBLISHED_BY_TAG_NAME, value, value); }             // not for encoded data
        }

        public String PublishedByFullName
        {
            get { return this.getDataValue(PUBLISHED_BY_FULLNAME_TAG_NAME); }
            set { this.setDataValue(PUBLISHED_BY_FULLNAME_TAG_NAME, value, value); }    // not for encoded data
        }

        /// <summary>
        /// Uses the same encoding as CreatedDate: Unix seconds as text, read as 0 when empty or
        /// unparsable.
        /// </summary>
        public DateTime PublishedDate
        {
            get
            {
                int n;
                String strValue = this.getDataValue(PUBLISHED_DATE_TAG_NAME);
                n = 0;
                int.TryParse(strValue, out n);
                return TimeUtil.ConvertFromUnixTime(n);
            }
            // Mirrors the CreatedDate setter, including the overflow check and the empty label for
            // 0.
            set
            {
                String label = value.ToString();
                int n;
                DateTime dt = value;
                n = checked((int)Math.Round(TimeUtil.ConvertToUnixTime(dt)));
                if (n == 0)
                {
                    label = "";
                }
                else
                {
                    label = dt.ToShortDateString() + "  " + dt.ToShortTimeString();
                }
                this.setDataValue(PUBLISHED_DATE_TAG_NAME, label, n.ToString());
            }
        }

        public String PublisherEmail
        {
            get { return this.getDataValue(PUBLISHER_EMAIL_TAG_NAME); }
            set { this.setDataValue(PUBLISHER_EMAIL_TAG_NAME, value, value); }    
        }


        /// <summary>
        /// True as soon as any publish field is set: a non-empty publisher login, full name or
        /// email, or a published date after Unix time 0; clearPublishValues resets exactly these
        /// four.
        /// </summary>
        public Boolean Published
        {
            get { return ((this.PublishedBy.Length > 0) | (this.PublishedByFullName.Length > 0) | (TimeUtil.ConvertToUnixTime(this.PublishedDate) > 0) | (this.PublisherEmail.Length > 0)); }
        }

        /// <summary>
        /// Collects every data root node in this solution's subtree, authoritative or not, and
        /// returns true if any has DenySolutionAsSold set; a solution without data root nodes gives
        /// false. Each read walks the whole subtree again.
        /// </summary>
        public Boolean DenyAsSold
        {
            get
            {
                ArrayList arrNodes = new ArrayList();
                Boolean b = false;
                MyPortfolioUtil.findDataRootNodes(this, arrNodes, false);

                foreach (MyPortfolioDataRootNode mpNode in arrNodes)
                {
                   if (mpNode.Specifications.DenySolutionAsSold == true)
                   {
                       b = true;
                       break;
                   }
                }
                return b;
            }
        }

        /// <summary>
        /// Same subtree walk as DenyAsSold, checking DenySolutionAsBuilt instead.
        /// </summary>
        public Boolean DenyAsBuilt
        {
            get
            {
                ArrayList arrNodes = new ArrayList();
                Boolean b = false;
                MyPortfolioUtil.findDataRootNodes(this, arrNodes, false);

                foreach (MyPortfolioDataRootNode mpNode in arrNodes)
                {
                    if (mpNode.Specifications.DenySolutionAsBuilt == true)
                    {
                        b = true;
                        break;
                    }
                }
                return b;
            }
        }

        /// <summary>
        /// Stored as the text from Boolean.ToString, "True" or "False"; Boolean.TryParse accepts
        /// either case, and an empty or other value such as "yes" reads as false.
        /// </summary>
        public Boolean DevData
        {
            get 
            {
                Boolean b;
                String strValue = this.getDataValue(DEV_DATA);
                b = false;
                if ((strValue != null) && (!Boolean.TryParse(strValue, out b)))
                {
                    b = false;
                }
                return b; 
            }
            set 
            {
                String strValue = value.ToString();
                this.setDataValue(DEV_DATA, strValue, strValue);
            }
        }

        /// <summary>
        /// Setting a node's TextData directly through this container bypasses setDataValue and
        /// leaves that node's label unchanged.
        /// </summary>
        public MyPortfolioDataContainer MetaData
        {
            get { return mpdcMetaData; }
        }

        //-------------------------------
        // clearPublishValues
        //-------------------------------

        public void clearPublishValues()
        {
            // Clears the four fields that Published checks, keeping the ID and creation fields;
            // the date is set from Unix time 0 so the setter can store "0" with an empty label.
            this.PublishedBy = String.Empty;
            this.PublishedByFullName = String.Empty;
            this.PublisherEmail = String.Empty;
            this.PublishedDate  = TimeUtil.ConvertFromUnixTime(0);
            
        }
        //-------------------------------
        // getDataValue
        //-------------------------------
        private String getDataValue(String strXmlTag)
        {
            // Returns the matching node's TextData, or an empty string when no node has that tag
            // or its text is null, so callers never receive null.
            MyPortfolioSolutionData mpData;
            String strValue = String.Empty;

            mpData = findSolutionData(strXmlTag);
            if (mpData != null)
            {
                if (mpData.TextData != null)
                {
                    strValue = mpData.TextData;
                }
            }

            return strValue;
        }

         //-------------------------------
        // setDataValue
        //-------------------------------
        private void setDataValue(String strXmlTag, String strLabelValue, String strXmlValue, Boolean bDecodeString = false)
        {
            // Unknown tags are ignored, which lets initFromXML pass every child element name
            // unfiltered. The label becomes the node's label name, a colon and a space, then
            // strLabelValue; for example, a label name of Customer with value Acme gives
            // "Customer: Acme".
            MyPortfolioSolutionData mpData = findSolutionData(strXmlTag);

            if (mpData != null)
            {
                mpData.Label = mpData.LabelName + ": " + strLabelValue;
                // Decoding happens only for loads from XML on nodes flagged for encoding,
                // reversing toXmlString, so a stored "A+%26+B" becomes "A & B"; the property
                // setters never decode.
                if (bDecodeString && mpData.UrlEncode)
                {
                    strXmlValue = System.Web.HttpUtility.UrlDecode(strXmlValue);
                }
                mpData.TextData = strXmlValue;
            }
        }

        //-------------------------------
        // findSolutionData
        //-------------------------------
        private MyPortfolioSolutionData findSolutionData(String strXmlTag)
        {
            // Linear search of the metadata container's children with an ordinal, case-sensitive
            // tag match; the first match wins, other node types are skipped, and null means no
            // such tag.
            MyPortfolioSolutionData mpData = null;

            foreach (MyPortfolioNode mpNode in this.mpdcMetaData.Children)
            {
                if (mpNode is MyPortfolioSolutionData)
                {
                    if (String.Compare(((MyPortfolioSolutionData)mpNode).XmlTag, strXmlTag, StringComparison.Ordinal) == 0)
                    {
                        mpData = (MyPortfolioSolutionData)mpNode;
                        break;
                    }
                }
            }

            return mpData;
        }

        //--------------------------------------------
        // updateSolutionID - called after copy operation by MyPortfolioTreeView.
        //--------------------------------------------

        public void updateSolutionID()
        {
            // Replaces the ID with a newly generated one; findSolution stops at the first ordinal
            // ID match, so two solutions sharing an ID would leave the later one unreachable by
            // ID.
            this.SolutionID = MyPortfolioNode.generateUniqueID();
        }

        //-------------------------------
        // initFromXML
        //-------------------------------
        internal override void initFromXML(XmlNode xmlSourceNode)
        {
            // in case base class has any special tags to store in proper place...

            base.initFromXML(xmlSourceNode);

            // store values of children tags...

            foreach (XmlNode xmlNode in xmlSourceNode.ChildNodes)
            {
                // Each child element is handled on its own, and its name goes straight to
                // setDataValue, which ignores names that match no metadata tag.
                String strLabelValue = String.Empty;
                String strXmlValue = null;

                // Date tags hold Unix seconds. A parsable value is stored in normalized form, so "
                // 007" becomes "7", and only values above 0 get a date label, so "0" is kept with
                // an empty label. An unparsable value leaves strXmlValue null, which is stored as
                // null text and read back as empty.
                if ((String.Compare(xmlNode.Name, CREATED_DATE_TAG_NAME, StringComparison.Ordinal) == 0) |
                    (String.Compare(xmlNode.Name, PUBLISHED_DATE_TAG_NAME, StringComparison.Ordinal) == 0))
                {
                    int n = -1;
                    if (int.TryParse(xmlNode.InnerText, out n))
                    {
                        strXmlValue = n.ToString(); // in case input value not exactly normalized 
                        if (n > 0)
                        {
                            DateTime dt = TimeUtil.ConvertFromUnixTime(n);
                            strLabelValue = dt.ToShortDateString() + "  " + dt.ToShortTimeString();
                        }
                    }
                }
                else
                {
                    // Other tags keep their raw text as both label and value; setDataValue
                    // URL-decodes the value for flagged fields.
                    strLabelValue = xmlNode.InnerText;
                    strXmlValue = strLabelValue;
                }

                this.setDataValue(xmlNode.Name, strLabelValue, strXmlValue, true);
            }

            // set defaults...

            if (this.SolutionID.Length <= 0) this.SolutionID = MyPortfolioNode.generateUniqueID();
            // Defaults run after every tag has been read, so they only fill fields still empty, as
            // the SolutionID line does just above: state Working, activation ID, creator login and
            // full name from the current user's credentials, and the framework version from the
            // running assembly.
            if (this.SolutionState.Length <= 0) this.SolutionState = STATE_WORKING;
            if (this.ActivationID.Length <= 0) this.ActivationID = SynergyUserCredentials.Instance.UserInfo.Login;
            if (this.FrameworkVersion.Length <= 0) this.FrameworkVersion = AssemblyUtil.Instance.GetSynergyFrameworkVersion().ToString();
            if (this.CreatedBy.Length <= 0) this.CreatedBy = SynergyUserCredentials.Instance.UserInfo.Login;
            if (this.CreatedByFullName.Length <= 0) this.CreatedByFullName = SynergyUserCredentials.Instance.UserInfo.FullName;
            // Checks the raw text instead of CreatedDate, because the DateTime property cannot
            // tell a missing value from 0; a stored "0" has length 1 and is kept, while a missing
            // or unparsable date becomes the current time.
            if (this.getDataValue(CREATED_DATE_TAG_NAME).Length <= 0) this.CreatedDate = DateTime.Now;
        }

        //-------------------------------
        // getXmlProperties
        //-------------------------------
        internal override String getXmlProperties(String strIndent = "")
        {
            // Appends one tag per metadata node after the base properties, in the order the
            // constructor created them; these are the same tags initFromXML reads back.
            String strXml = base.getXmlProperties(strIndent);

            // now go through all metadata data nodes and add in those tags...
            foreach (MyPortfolioNode mpNode in mpdcMetaData.Children)
            {
                if (mpNode is MyPortfolioSolutionData)
                {
                    MyPortfolioSolutionData mpData = (MyPortfolioSolutionData)mpNode;

                    strXml += mpData.toXmlString(strIndent);
                }
            }

            return strXml;
        }
    }

    //============================================
    // MyPortfolioSolutionData
    //============================================
    internal class MyPortfolioSolutionData : MyPortfolioNode
    {
        // ***** fields and properties *****

        private String strXmlTagName = String.Empty;
        /// <summary>
        /// Label text without a value, used by setDataValue to rebuild the label on each change.
        /// </summary>
        private String strLabelName = String.Empty; 

        private String strXmlData = null;

        /// <summary>
        /// When set, toXmlString URL-encodes the text on save and setDataValue decodes it on load.
        /// </summary>
        private Boolean bUrlEncode = false;

        /// <summary>
        /// Starts with the label name followed by ": " and no value; Persist is off, and the owning
        /// solution writes the value through its getXmlProperties.
        /// </summary>
        public MyPortfolioSolutionData(MyPortfolioNode nodeParent, String strXmlTag, String strLabel, Boolean bUrlEncodeData = false)
            : base(nodeParent)
        {
            strXmlTagName = strXmlTag;
            strLabelName = strLabel;
            bUrlEncode = bUrlEncodeData;

            Label = strLabel + ": ";

            Persist = false;
        }

        /// <summary>
        /// The key findSolutionData compares ordinally, and also the element name written by
        /// toXmlString.
        /// </summary>
        public String XmlTag
        {
            get { return strXmlTagName; }
        }

        public String LabelName
        {
            get { return strLabelName; }
        }

        public Boolean UrlEncode
        {
            get { return bUrlEncode; }
        }

        //-------------------------------
        // toXmlString
        //-------------------------------
        public object toXmlString(string strIndent = "")
        {
            object propXml;
            // Produces the indent, <Tag>text</Tag>, then CRLF. Flagged fields are URL-encoded, so
            // "A & B" becomes "A+%26+B", and a null TextData gives an empty element.
            String strData = (bUrlEncode ? System.Web.HttpUtility.UrlEncode(TextData) : TextData);

            propXml = String.Format("{0}<{1}>{2}</{1}>{3}",
                                    strIndent, XmlTag, strData,
                                    "\r\n");

            return propXml;
        }
    }
}
