/*
 * Represents one node of a portfolio tree that holds a label, text and byte payloads, display
 * image indexes and visibility flags, plus links to its parent and child list. Construction and
 * the Parent setter keep the parent link and the parent's Children list in step. toXML writes the
 * node and its persisted children recursively as indented elements, URL-encoding text and
 * compressing bytes, and initFromXML reads those property elements back for a single node. Derived
 * classes change behaviour through the virtual AllowChildren, XmlTagName and property-writing
 * members. They use createDataNode, FindChildNodeByType and the child data helpers to keep typed
 * child data nodes.
 */
using System.Collections.Generic;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Text;
using System.Xml;
using SNYCM = GaldaLor.Synergy.Common;
using System.Web;
using System;


namespace com.galdalor.pelnevan.synergy.pluginAPI
{
	public class MyPortfolioNode
	{
		internal const string DATA_XML_TAG_NAME = "Data";

		const string XML_INDENT = "   ";

		MyPortfolioNode mpnParent;
		MyPortfolioNodeList lstChildren;

		string strNodeType;
		int nImageIndex;
		int nSelectedImageIndex;
		string strLabel;
		string strTextData;
		byte[] arrByteData;
		bool bHideNode;
		bool bHideChildren;
		bool bPersistNode;

		/// <summary>
		/// Because AllowChildren is virtual, a derived override is consulted here before the
		/// derived constructor body runs. A node is attached to nodeParent only when that parent
		/// allows children and has a list; otherwise it stays without a parent.
		/// </summary>
		internal MyPortfolioNode(MyPortfolioNode nodeParent)
		{
			mpnParent = null;
			lstChildren = null;
			strNodeType = string.Empty;
			nImageIndex = 0;
			nSelectedImageIndex = nImageIndex;
			strLabel = string.Empty;
			strTextData = string.Empty;
			arrByteData = null;

			bHideNode = false;
			bHideChildren = false;
			bPersistNode = true;

			// Set up children
			if (AllowChildren)
			{
				lstChildren = new MyPortfolioNodeList();
			}

			// Set up parent
			if (nodeParent != null)
			{
				if (nodeParent.AllowChildren && (nodeParent.Children != null))
				{
					nodeParent.Children.Add(this);
					mpnParent = nodeParent;
				}
			}
		}

		/// <summary>
		/// Builds an id from the current login, a new GUID and the rounded Unix time, joined by
		/// "$$$", for example login$$$guid$$$seconds.
		/// </summary>
		internal static string generateUniqueID()
		{
			string strUserId = SNYCM.SynergyUserCredentials.Instance.UserInfo.Login;
			string strGuid = System.Guid.NewGuid().ToString();
			int timestamp = System.Convert.ToInt32(Math.Round(SNYCM.TimeUtil.GetUnixTime()));
			string strUniqueID = string.Format("{0}$$${1}$$${2}", strUserId, strGuid, timestamp);
			return strUniqueID;
		}

		/// <summary>
		/// With bReuseIfExists, the first direct child whose NodeType matches is updated in place,
		/// so repeated calls keep one node per type. Otherwise, or when none exists, the factory
		/// creates a new child.
		/// </summary>
		protected MyPortfolioNode createDataNode(string strNodeType, int nImageIndex, string strLabelPrefix, string strLabelValue, string strDataValue = null, bool bReuseIfExists = false)
		{
			MyPortfolioNode dataNode = null;
			if (bReuseIfExists)
			{
				dataNode = FindChildNodeByType(strNodeType);
			}

			if (dataNode == null)
			{
				dataNode = MyPortfolioNodeFactory.Instance.createDataNode(this, strNodeType, nImageIndex, strLabelPrefix, strLabelValue, strDataValue);
			}
			else
			{
				dataNode.ImageIndex = nImageIndex;
				// With a prefix the label becomes "prefix: value", e.g. "Locale" and "English"
				// give "Locale: English"; a null prefix leaves just the value. A null strDataValue
				// becomes an empty string through setString.
				dataNode.Label = Conversions.ToString(Interaction.IIf(strLabelPrefix != null, string.Format("{0}: {1}", strLabelPrefix, strLabelValue), strLabelValue));
				dataNode.TextData = strDataValue;
			}

			return dataNode;
		}

		public MyPortfolioNode Parent
		{
			get => mpnParent;
			
			// Detaches from the old parent first. If the new parent is null or has no child list,
			// the node ends up with no parent at all.
			set
			{
				// Remove from existing parent (if any)
				if (mpnParent != null)
				{
					mpnParent.Children.Remove(this);
				}

				mpnParent = null;
				if ((value != null) && (value.Children != null))
				{
					value.Children.Add(this);
					mpnParent = value;
				}
			}
		}

		public virtual bool AllowChildren => true;
		public virtual bool AllowFolders => false;
		public virtual bool AllowSolutions => false;
		/// <summary>
		/// Base nodes accept no parent through this check; derived classes can override it.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("isValidParent")]
		public virtual bool this[MyPortfolioNode parentNode] //Indexer
		{
			get
			{ return false; }
		}

		public MyPortfolioNodeList Children => lstChildren;

		public string NodeType
		{
			get => strNodeType;
			set => setString(ref strNodeType, value);
		}

		public int ImageIndex
		{
			get => nImageIndex;
			set => nImageIndex = value;
		}

		public int SelectedImageIndex
		{
			get => nSelectedImageIndex;
			set => nSelectedImageIndex = value;
		}

		public string Label
		{
			get => strLabel;
			set => setString(ref strLabel, value);
		}

		public string TextData
		{
			get => strTextData;
			set => setString(ref strTextData, value);
		}

		public byte[] ByteData
		{
			get => arrByteData;
			set => arrByteData = value;
		}

		public bool HideNode
		{
			get => bHideNode;
			set => bHideNode = value;
		}

		public bool HideChildren
		{
			get => bHideChildren;
			set => bHideChildren = value;
		}

		public bool Persist
		{
			get => bPersistNode;
			set => bPersistNode = value;
		}

		public bool HasVisibleChildren
		{
			get
			{
				bool bHasChildren = false;

				if (Children != null)
				{
					// List may contain items but they can be HIDDEN;
					// need to check if at least one item is NOT hidden.
					foreach (var mpn in Children)
					{
						if (!mpn.HideNode)
						{
							bHasChildren = true;
							break;
						}
					}
				}

				return bHasChildren;
			}
		}

		public bool HasChildren
		{
			get
			{
				bool bHasChildren = false;

				if (Children != null)
				{
					// regardless of whether child nodes are hidden or not...
					bHasChildren = Children.Count > 0;
				}

				return bHasChildren;
			}
		}

		public override string ToString()
		{
			return Label;
		}

		internal virtual string XmlTagName => MyPortfolioNode.DATA_XML_TAG_NAME;

		/// <summary>
		/// Text written by getXmlProperties is compressed Base64, so that is tried first; a null
		/// result falls back to URL-decoding the string into bytes. Null or empty input returns
		/// null.
		/// </summary>
		byte[] decodeByteData(string strByteData)
		{
			byte[] arrTemp = null;

			if ((strByteData != null) && (strByteData.Length > 0))
			{
				//  First try to decode as text and decompress it; if that
				//  fails, then try decoding it as bytes.
				arrTemp = SNYCM.CompressUtil.DecompressBase64(strByteData);

				if (arrTemp == null)
				{
					arrTemp = HttpUtility.UrlDecodeToBytes(strByteData);
				}
			}

			return arrTemp;
		}

		/// <summary>
		/// Label and TextData are URL-encoded so markup characters cannot break the hand-built XML.
		/// Persist and child nodes are not written here.
		/// </summary>
		internal virtual string getXmlProperties(string strIndent = "")
		{
			StringBuilder sbXml = new StringBuilder();

			string strNodeLabel = System.Web.HttpUtility.UrlEncode(Label);
			string strNodeTextData = System.Web.HttpUtility.UrlEncode(TextData);
			string strNodeByteData = SNYCM.CompressUtil.CompressBytesToBase64(ByteData);

			sbXml.Append(getXmlProperty("NodeType", NodeType, strIndent));
			sbXml.Append(getXmlProperty("ImageIndex", Conversions.ToString(ImageIndex), strIndent));
			sbXml.Append(getXmlProperty("SelectedImageIndex", Conversions.ToString(SelectedImageIndex), strIndent));
			sbXml.Append(getXmlProperty("Label", strNodeLabel, strIndent));
			sbXml.Append(getXmlProperty("TextData", strNodeTextData, strIndent));
			sbXml.Append(getXmlProperty("ByteData", strNodeByteData, strIndent));
			sbXml.Append(getXmlProperty("HideNode", Conversions.ToString(HideNode), strIndent));
			sbXml.Append(getXmlProperty("HideChildren", Conversions.ToString(HideChildren), strIndent));

			return sbXml.ToString();
		}

		/// <summary>
		/// Returns an empty string for a null name or a null or empty value. Empty fields are
		/// therefore left out of the XML and keep their defaults when read back.
		/// </summary>
		protected string getXmlProperty(string strNodeName, string strNodeValue, string strIndent = "")
		{
			string strXmlNode = string.Empty;
			if ((strNodeName != null) && (strNodeValue != null) && (strNodeValue.Length > 0))
			{
				object[] temp_Array = new object[] { strIndent, strNodeName, strNodeValue, "\r\n" };
				strXmlNode = string.Format("{0}<{1}>{2}</{1}>{3}", temp_Array);
			}
			return strXmlNode;
		}

		/// <summary>
		/// A node with Persist false writes nothing, not even its children. Each level adds three
		/// spaces of indent: a root at "" puts its properties and children at three spaces and
		/// grandchildren at six.
		/// </summary>
		public string toXML(string strIndent = "")
		{
			StringBuilder sbXml = new StringBuilder();

			if (Persist == true)
			{

				string strIndentChildren = strIndent + XML_INDENT;

				sbXml.Append(strIndent);
				sbXml.Append("<");
				sbXml.Append(XmlTagName);
				sbXml.Append(">");
				sbXml.Append("\r\n");

				sbXml.Append(getXmlProperties(strIndentChildren));

				if (Children != null)
				{
					foreach (var nodeChild in Children)
					{
						sbXml.Append(nodeChild.toXML(strIndentChildren));
					}
				}

				sbXml.Append(strIndent);
				sbXml.Append("</");
				sbXml.Append(XmlTagName);
				sbXml.Append(">");
				sbXml.Append("\r\n");
			}

			return sbXml.ToString();
		}

		/// <summary>
		/// Reads only this node's own property elements. Absent or empty elements leave current
		/// values untouched, and Persist and child nodes are not restored here.
		/// </summary>
		internal virtual void initFromXML(XmlNode xmlSourceNode)
		{
			if (xmlSourceNode != null)
			{
				bool bValue;
				int nValue = 0;
				
				string strNodeType = SNYCM.XmlUtil.GetChildElementText(xmlSourceNode, "NodeType");
				if (strNodeType != null)
				{
					NodeType = strNodeType;
				}

				// nValue is shared across both reads; it is assigned to a property only when the
				// helper reports success.
				if (SNYCM.XmlUtil.GetChildElementInteger(xmlSourceNode, "ImageIndex", ref nValue))
				{
					ImageIndex = nValue;
				}

				if (SNYCM.XmlUtil.GetChildElementInteger(xmlSourceNode, "SelectedImageIndex", ref nValue))
				{
					SelectedImageIndex = nValue;
				}

				string strNodeLabel = SNYCM.XmlUtil.GetChildElementText(xmlSourceNode, "Label");
				string strNodeTextData = SNYCM.XmlUtil.GetChildElementText(xmlSourceNode, "TextData");
				string strNodeByteData = SNYCM.XmlUtil.GetChildElementText(xmlSourceNode, "ByteData");

				if ((strNodeLabel != null) && (strNodeLabel.Length > 0))
				{
					Label = HttpUtility.UrlDecode(strNodeLabel);
				}

				if ((strNodeTextData != null) && (strNodeTextData.Length > 0))
				{
					TextData = HttpUtility.UrlDecode(strNodeTextData); 
				}

				if ((strNodeByteData != null) && (strNodeByteData.Length > 0))
				{
					ByteData = decodeByteData(strNodeByteData);
				}

				bValue = false;
				if (SNYCM.XmlUtil.GetChildElementBoolean(xmlSourceNode, "HideNode", ref bValue))
				{
					HideNode = bValue;
				}

				if (SNYCM.XmlUtil.GetChildElementBoolean(xmlSourceNode, "HideChildren", ref bValue))
				{
					HideChildren = bValue;
				}
			}
		}

		/// <summary>
		/// A null value is stored as an empty string, so these strings stay non-null. The
		/// assignment is skipped when the destination is already null.
		/// </summary>
		protected void setString(ref string strDest, string strValue)
		{
			if (strDest != null)
			{
				if (strValue != null)
				{
					strDest = strValue;
				}
				else
				{
					strDest = string.Empty;
				}
			}
		}

		#region "Helper functions"

		/// <summary>
		/// Checks all direct children first and only then, if requested, recurses into each child
		/// in order, returning the first match. CompareString with text compare false is a
		/// case-sensitive binary comparison.
		/// </summary>
		public MyPortfolioNode FindChildNodeByType(string strType, bool bRecurse = false)
		{
			MyPortfolioNode nodeFoundChild = null;

			if (Children != null)
			{
				foreach (var mpn in Children)
				{
					if (Operators.CompareString(mpn.NodeType, strType, false) == 0)
					{
						nodeFoundChild = mpn;
						break;
					}
				}

				if ((nodeFoundChild == null) & bRecurse )
				{
					foreach (var mpn in Children)
					{
						nodeFoundChild = mpn.FindChildNodeByType(strType, bRecurse);
						if (nodeFoundChild != null)
						{
							break;
						}
					}
				}
			}

			return nodeFoundChild;
		}

		/// <summary>
		/// Same search order as FindChildNodeByType, matching the virtual XmlTagName instead of
		/// NodeType.
		/// </summary>
		public MyPortfolioNode FindChildNodeByTagName(string strTagName, bool bRecurse = false)
		{
			MyPortfolioNode nodeFoundChild = null;

			if (Children != null)
			{
				foreach(var mpn in Children)
				{
					if (Operators.CompareString(mpn.XmlTagName, strTagName, false) == 0)
					{
						nodeFoundChild = mpn;
						break;
					}
				}

				if ((nodeFoundChild == null) & bRecurse)
				{
					foreach (var mpn in Children)
					{
						nodeFoundChild = mpn.FindChildNodeByTagName(strTagName, bRecurse);
						if (nodeFoundChild != null)
						{
							break;
						}
					}
				}
			}

			return nodeFoundChild;
		}

		/// <summary>
		/// Returns the matching child's TextData, or an empty string when no child of that type
		/// exists.
		/// </summary>
		public object GetChildNodeData(string strChildType, bool bRecurse = false)
		{
			MyPortfolioNode nodeChild;
			string dataValue = string.Empty;
			nodeChild = FindChildNodeByType(strChildType, bRecurse);

			if (nodeChild != null)
			{
				dataValue = nodeChild.TextData;
			}

			return dataValue;
		}

		/// <summary>
		/// Does nothing when no direct child has that type, so it never creates entries. The label
		/// changes only when strLabelValue is given.
		/// </summary>
		public void SetChildNodeData(string strChildType, string strData, string strLabelPrefix = null, string strLabelValue = null)
		{
			var nodeChild = FindChildNodeByType(strChildType);
			if (nodeChild != null)
			{
				nodeChild.TextData = strData;
				if (strLabelValue != null)
				{
					if (strLabelPrefix != null)
					{
						nodeChild.Label = string.Format("{0}: {1}", strLabelPrefix, strLabelValue);
					}
					else
					{
						nodeChild.Label = strLabelValue;
					}
				}
			}
		}

		#endregion
	}
}
