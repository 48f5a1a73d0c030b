/*
 * Builds trees of portfolio nodes from XML and turns those trees into WinForms and Syncfusion
 * tree-view nodes. Loading picks the parser from the root element: "MyPortfolio" goes through
 * createNodeFromXml and "nodeAllProjects" goes through createNodeFromOldXml. Both walk the XML
 * depth first and pass each new node down as the parent of its children. The legacy reader maps
 * old tags onto the current node classes, and it keeps the date format of the specifications it is
 * reading in thread-static state for the rest of that walk. The factory is a lazily created
 * singleton, and it also builds data, data-root, solution and default portfolio nodes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using System.Globalization;
using com.galdalor.pelnevan.synergy.pluginAPI.My.Resources;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using GaldaLor.Synergy.BootStrap;
using GaldaLor.Synergy.Common;
using GaldaLor_Synergy_Plugin_Interfaces = GaldaLor.Synergy.Plugin.Interfaces;

namespace com.galdalor.pelnevan.synergy.pluginAPI
{
	public class MyPortfolioNodeFactory
	{
		/// <summary>
		/// Single shared factory, created on first read of Instance and kept for the life of the
		/// process.
		/// </summary>
		private static MyPortfolioNodeFactory mpnfInstance = null;
		/// <summary>
		/// Private lock object that guards creation of mpnfInstance, so concurrent first calls to
		/// Instance still yield one factory.
		/// </summary>
		private static object objLock = RuntimeHelpers.GetObjectValue(new object());
		/// <summary>
		/// Date format of the legacy specifications subtree being read on this thread.
		/// </summary>
		[ThreadStatic]
		private static System.Globalization.DateTimeFormatInfo fmtLegacyDate;
		public static MyPortfolioNodeFactory Instance
		{
			get
			{
				MyPortfolioNodeFactory result;
				object obj = MyPortfolioNodeFactory.objLock;
				// Visual Basic runtime check that throws if the lock target is a value type;
				// objLock is a plain object, so the check passes.
				ObjectFlowControl.CheckForSyncLockOnValueType(obj);
				lock (obj)
				{
					// Double creation is avoided because the null test and the assignment both
					// happen inside the lock.
					if (MyPortfolioNodeFactory.mpnfInstance == null)
					{
						MyPortfolioNodeFactory.mpnfInstance = new MyPortfolioNodeFactory();
					}
					result = MyPortfolioNodeFactory.mpnfInstance;
				}
				return result;
			}
		}

		/// <summary>
		/// Protected so that callers go through Instance, while subclasses can still be
		/// constructed.
		/// </summary>
		protected MyPortfolioNodeFactory()
		{

		}

		/// <summary>
		/// Returns null when XmlUtil.LoadXML gives no document. Otherwise it defers to the
		/// XmlDocument overload.
		/// </summary>
		public MyPortfolioRoot createFromXmlDocument(string strXmlFilename)
		{
			MyPortfolioRoot result;
			XmlDocument xmlDoc = XmlUtil.LoadXML(strXmlFilename);
			result = null;
			if (xmlDoc != null)
			{
				result = this.createFromXmlDocument(xmlDoc);
			}
			return result;
		}

		/// <summary>
		/// Root elements named anything other than "MyPortfolio" or "nodeAllProjects" yield null.
		/// The cast to MyPortfolioRoot works because both parsers build a MyPortfolioRoot for
		/// exactly those two tags.
		/// </summary>
		public MyPortfolioRoot createFromXmlDocument(XmlDocument xmlDoc)
		{
			MyPortfolioRoot nodePortfolio = null;
			if (xmlDoc != null)
			{
				XmlNode node = xmlDoc.DocumentElement;
				if (node == null)
				{
					// Falls back to the first child when there is no document element, so a
					// document whose top node is not an element still gets a tag to inspect.
					node = xmlDoc.FirstChild;
				}
				if (node != null)
				{
					string strXmlTagName = node.Name;
					//check if its from the new format or the old one
					if (Operators.CompareString(strXmlTagName, "MyPortfolio", false) == 0)
					{
						nodePortfolio = (MyPortfolioRoot)Instance.createNodeFromXml(node, null);
					}
					else if (Operators.CompareString(strXmlTagName, "nodeAllProjects", false) == 0)
					{
						nodePortfolio = (MyPortfolioRoot)Instance.createNodeFromOldXml(node, null);
					}
				}
			}
			return nodePortfolio;
		}

		public MyPortfolioNode createNodeFromXmlDocument(string strXmlFilename)
		{
			MyPortfolioNode result;
			XmlDocument xmlDoc = XmlUtil.LoadXML(strXmlFilename);
			result = null;
			if (xmlDoc != null)
			{
				result = this.createNodeFromXmlDocument(xmlDoc);
			}
			return result;
		}

		/// <summary>
		/// Unlike createFromXmlDocument, this accepts any new-format element as the top, such as a
		/// lone "Folder" or "Data". It never uses the legacy parser.
		/// </summary>
		public MyPortfolioNode createNodeFromXmlDocument(XmlDocument xmlDoc)
		{
			MyPortfolioNode node = null;
			if (xmlDoc != null)
			{
				XmlNode nodeXml = xmlDoc.DocumentElement;
				if (nodeXml == null)
				{
					nodeXml = xmlDoc.FirstChild;
				}
				if (nodeXml != null)
				{
					node = this.createNodeFromXml(nodeXml, null);
				}
			}
			return node;
		}

		/// <summary>
		/// Maps one new-format element to a node class by exact, case-sensitive tag name and then
		/// recurses into its children. Tags that match no branch, including the "#text" and
		/// "#comment" names of non-element nodes, produce null, and their whole subtree is skipped.
		/// </summary>
		public MyPortfolioNode createNodeFromXml(XmlNode node, MyPortfolioNode nodeParent = null)
		{
			MyPortfolioNode nodeNew = null;
			string strXmlTagName = node.Name;

			if (Operators.CompareString(strXmlTagName, "MyPortfolio", false) == 0)
			{
				nodeNew = new MyPortfolioRoot();
			}
			else if (Operators.CompareString(strXmlTagName, "Folder", false) == 0)
			{
				nodeNew = new MyPortfolioFolder(nodeParent, false);
			}
			else if (Operators.CompareString(strXmlTagName, "Solution", false) == 0)
			{
				nodeNew = new MyPortfolioSolution(nodeParent);
			}
			else if (Operators.CompareString(strXmlTagName, "Note", false) == 0)
			{
				nodeNew = new MyPortfolioNote(nodeParent);
			}
			else if (Operators.CompareString(strXmlTagName, "Appointment", false) == 0)
			{
                nodeNew = new MyPortfolioAppointment(nodeParent);
			}
			else if (Operators.CompareString(strXmlTagName, "Hardware", false) == 0)
			{
				nodeNew = new MyPortfolioHardware(nodeParent);
			}
			else if (Operators.CompareString(strXmlTagName, "Software", false) == 0)
			{
				nodeNew = new MyPortfolioSoftware(nodeParent);
			}
			else if (Operators.CompareString(strXmlTagName, "Services", false) == 0)
			{
				nodeNew = new MyPortfolioServices(nodeParent);
			}
			else if (Operators.CompareString(strXmlTagName, "DataRootNode", false) == 0)
			{
				// The cast picks the ISynergyPlugin overload, since a bare null would fit several.
				// With no plugin, no NodeType is assigned in that overload.
				nodeNew = this.createDataRootNode(nodeParent, (ISynergyPlugin)null);
			}
			else if (Operators.CompareString(strXmlTagName, "Specifications", false) == 0
					   | Operators.CompareString(strXmlTagName, "UserSelections", false) == 0
					   | Operators.CompareString(strXmlTagName, "Results", false) == 0)
			{
				// These three sections are not constructed here. The node comes from the parent's
				// FindChildNodeByTagName, so nothing is built when the parent is null or no match
				// is returned.
				if (nodeParent != null)
				{
					nodeNew = nodeParent.FindChildNodeByTagName(node.Name, false);
				}
			}
			else if (Operators.CompareString(strXmlTagName, "Data", false) == 0)
			{
				// Because | binds tighter than &&, this reads as "parent is not null and its tag
				// is Appointment, Specifications or Folder". The null check therefore guards all
				// three tag reads.
				if (nodeParent != null && Operators.CompareString(nodeParent.XmlTagName, "Appointment", false) == 0 | Operators.CompareString(nodeParent.XmlTagName, "Specifications", false) == 0 | Operators.CompareString(nodeParent.XmlTagName, "Folder", false) == 0)
				{
					// Under those parents, a Data element whose NodeType child text matches an
					// existing child is merged into that child rather than duplicated.
					string strNodeTypeProperty = XmlUtil.GetChildElementText(node, "NodeType", false);
					if (strNodeTypeProperty != null)
					{
						nodeNew = nodeParent.FindChildNodeByType(strNodeTypeProperty, false);
					}
				}
				if (nodeNew == null)
				{
					nodeNew = this.createDataNode(nodeParent);
				}
			}
			if (nodeNew != null)
			{
				// The node is initialised from its own element before the children are built.
				// Child branches such as "Data" read nodeParent.XmlTagName, so this order matters.
				nodeNew.initFromXML(node);
				IEnumerator enumerator = node.ChildNodes.GetEnumerator();
				while (enumerator.MoveNext())
				{
					XmlNode xmlNode = (XmlNode)enumerator.Current;
					// Each child is built with nodeNew as its parent argument. The return value is
					// not kept here.
					MyPortfolioNode nodeChild = this.createNodeFromXml(xmlNode, nodeNew);
				}
			}
			return nodeNew;
		}

		public MyPortfolioNode createNode(string xml)
		{
			XmlDocument xmlPortfolioBlock = new XmlDocument();
			// A null XmlResolver stops the parser from fetching external DTDs or entities
			// referenced by the input string.
			xmlPortfolioBlock.XmlResolver = null;
			MyPortfolioNode mpnBlankPortfolio = null;
			try
			{
				xmlPortfolioBlock.LoadXml(xml);
				mpnBlankPortfolio = createNodeFromXmlDocument(xmlPortfolioBlock);

			}
			catch (Exception ex)
			{
				// Any failure, such as malformed XML or an exception while building nodes, is
				// recorded and cleared in the Visual Basic error state, and the method returns
				// null.
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
			return mpnBlankPortfolio;
		}
		/// <summary>
		/// Reads the legacy "nodeAllProjects" format. Each old tag is either mapped to a new node,
		/// folded into a property of its parent, or redirected into a section of the enclosing data
		/// root. Only a non-null result has its label and image indices copied and its children
		/// visited. Tags that return null, such as nodeDateTime or most specification entries, end
		/// the walk for their subtree.
		/// </summary>
		internal MyPortfolioNode createNodeFromOldXml(XmlNode node, MyPortfolioNode nodeParent = null)
		{
			// Date parsing in this call uses the legacy locale format left by the latest
			// specifications node on this thread, or en-US if none was set.
			System.Globalization.DateTimeFormatInfo fmtDateLocalized = fmtLegacyDate ?? XmlUtil.FmtDateEnUs;
			MyPortfolioNode nodeNew = null;
			bool bSearchChildren = true;
			bool bCopyProperties = true;
			if (node == null)
			{
				return nodeNew;
			}
			string strXmlTagName = node.Name;
			// Tags of the form "Model.<name>" are replaced by their "tag" attribute when the name
			// contains it. For example, "Model.nodeNote" with tag="nodeNote" is handled as
			// nodeNote.
			if (strXmlTagName.StartsWith("Model."))
			{
				string tag = XmlUtil.GetElementAttribute(node, "tag");
				if (tag != null && strXmlTagName.Contains(tag))
				{
					strXmlTagName = tag;
				}
			}
			if (Operators.CompareString(strXmlTagName, "nodeAllProjects", false) == 0)
			{
				nodeNew = new MyPortfolioRoot();
			}
			else if (Operators.CompareString(strXmlTagName, "nodeMyProjects", false) == 0 || Operators.CompareString(strXmlTagName, "nodeTemplates", false) == 0 || Operators.CompareString(strXmlTagName, "nodeModeling", false) == 0)
			{
				// The three top-level legacy folders become system folders. A plain nodeProject
				// becomes an ordinary folder.
				nodeNew = new MyPortfolioFolder(nodeParent, false)
				{
					SystemFolder = true
				};
			}
			else if (Operators.CompareString(strXmlTagName, "nodeProject", false) == 0)
			{
				nodeNew = new MyPortfolioFolder(nodeParent, false);
			}
			else if (Operators.CompareString(strXmlTagName, "nodeSolution", false) == 0)
			{
				nodeNew = new MyPortfolioSolution(nodeParent)
				{
					SolutionID = MyPortfolioNode.generateUniqueID()
				};
			}
			else if (Operators.CompareString(strXmlTagName, "nodeNote", false) == 0)
			{
				nodeNew = new MyPortfolioNote(nodeParent)
				{
					TextData = XmlUtil.GetElementAttribute(node, "text")
				};
			}
			else if (Operators.CompareString(strXmlTagName, "nodeHardware", false) == 0)
			{
				nodeNew = new MyPortfolioHardware(nodeParent)
				{
					TextData = XmlUtil.GetElementAttribute(node, "text")
				};
			}
			else if (Operators.CompareString(strXmlTagName, "nodeSoftware", false) == 0)
			{
				nodeNew = new MyPortfolioSoftware(nodeParent)
				{
					TextData = XmlUtil.GetElementAttribute(node, "text")
				};
			}
			else if (Operators.CompareString(strXmlTagName, "nodeServices", false) == 0)
			{
				nodeNew = new MyPortfolioServices(nodeParent)
				{
					TextData = XmlUtil.GetElementAttribute(node, "text")
				};
			}
			else if (Operators.CompareString(strXmlTagName, "nodeAppointment", false) == 0)
			{
                nodeNew = new MyPortfolioAppointment(nodeParent);
			}
			else if (Operators.CompareString(strXmlTagName, "nodeDateTime", false) == 0)
			{
				// Exact type comparison means a subclass of MyPortfolioAppointment is not matched.
				// nodeNew stays null, so the element only sets the parent's property.
				// DateTime.Parse here uses the current culture, not fmtDateLocalized.
				if (nodeParent != null && object.Equals(nodeParent.GetType(), typeof(MyPortfolioAppointment)))
				{
					((MyPortfolioAppointment)nodeParent).DateTime = DateTime.Parse(XmlUtil.GetElementAttribute(node, "text"));
				}
			}
			else if (Operators.CompareString(strXmlTagName, "nodeRemindMe", false) == 0)
			{
				if (nodeParent != null && object.Equals(nodeParent.GetType(), typeof(MyPortfolioAppointment)))
				{
					((MyPortfolioAppointment)nodeParent).RemindMe = bool.Parse(XmlUtil.GetElementAttribute(node, "text"));
				}
			}
			else if (Operators.CompareString(strXmlTagName, "nodeSpecifications", false) == 0 | Operators.CompareString(strXmlTagName, "nodeSpecificationsRoot", false) == 0)
			{
				// Specification nodes are only mapped when the parent's exact type is
				// MyPortfolioDataRootNode. They reuse its Specifications section instead of
				// creating a node.
				if (nodeParent != null && object.Equals(nodeParent.GetType(), typeof(MyPortfolioDataRootNode)))
				{
					MyPortfolioDataRootNode mpnDataRoot = (MyPortfolioDataRootNode)nodeParent;
					nodeNew = mpnDataRoot.Specifications;
					// Reset before the locale lookup, so a specifications block without nodeLocale
					// falls back to en-US instead of inheriting an earlier block's locale.
					fmtLegacyDate = null;
					// The locale is read from the child element up front, not when the walk
					// reaches nodeLocale. That way nodeDate and nodeTime parse correctly whatever
					// order the children appear in.
					object oLocale = XmlUtil.GetChildElementAttributeValue(node, "nodeLocale", "text");
					if (oLocale != null)
					{
						nodeNew.SetChildNodeData("specs.locale", Conversions.ToString(oLocale), com.galdalor.pelnevan.synergy.pluginAPI.My.Resources.Resources.LBL_LOCALE, Conversions.ToString(oLocale));
						// Date and time entries anywhere in this subtree are parsed with the
						// legacy locale instead of en-US.
						fmtDateLocalized = CultureInfo.GetCultureInfo(Conversions.ToString(oLocale)).DateTimeFormat;
						// The format stays on this thread after the subtree is done, until the
						// next specifications node resets it.
						fmtLegacyDate = fmtDateLocalized;
					}
					// Reused sections keep their own label and images, so the legacy text and
					// image attributes are not copied onto them.
					bCopyProperties = false;
				}
			}
			else if (Operators.CompareString(strXmlTagName, "nodeSelectionsRoot", false) == 0)
			{
				if (nodeParent != null && object.Equals(nodeParent.GetType(), typeof(MyPortfolioDataRootNode)))
				{
					MyPortfolioDataRootNode mpnDataRoot = (MyPortfolioDataRootNode)nodeParent;
					nodeNew = mpnDataRoot.UserSelections;
					bCopyProperties = false;
				}
			}
			else if (Operators.CompareString(strXmlTagName, "nodeResultsRoot", false) == 0 | Operators.CompareString(strXmlTagName, "nodeTotalsRoot", false) == 0)
			{
				if (nodeParent != null && object.Equals(nodeParent.GetType(), typeof(MyPortfolioDataRootNode)))
				{
					MyPortfolioDataRootNode mpnDataRoot = (MyPortfolioDataRootNode)nodeParent;
					nodeNew = mpnDataRoot.Results;
					bCopyProperties = false;
				}
			}
			else if (Operators.CompareString(strXmlTagName, "nodeAdHocCapacityVisualizerRoot", false) == 0)
			{
				nodeNew = (MyPortfolioNode)this.createDataRootNode(nodeParent, "com.galdalor.pelnevan.synergy.AdHocCapacityVisualizerPlugin");
			}
			else if (Operators.CompareString(strXmlTagName, "nodeCapacityWizardRoot", false) == 0)
			{
				nodeNew = (MyPortfolioNode)this.createDataRootNode(nodeParent, "com.galdalor.pelnevan.synergy.CapacityWizardPlugin");
			}
			else if (Operators.CompareString(strXmlTagName, "nodeGreenVisualizerRoot", false) == 0)
			{
				nodeNew = (MyPortfolioNode)this.createDataRootNode(nodeParent, "com.galdalor.pelnevan.synergy.GreenVisualizerPlugin");
			}
			else if (Operators.CompareString(strXmlTagName, "nodeCostAmount", false) == 0 | Operators.CompareString(strXmlTagName, "nodeTimeFrame", false) == 0)
			{
				// The data root is taken as the grandparent. nodeParent and its parent must exist,
				// and the grandparent must be a MyPortfolioDataRootNode, or this throws. The new
				// node goes under UserSelections, not under nodeParent.
				MyPortfolioDataRootNode mpnDataRoot = (MyPortfolioDataRootNode)nodeParent.Parent.Parent;
				nodeNew = this.createDataNode(mpnDataRoot.UserSelections);
				nodeNew.NodeType = strXmlTagName;
				nodeNew.TextData = HttpUtility.UrlDecode(XmlUtil.GetElementAttributeValue(node, "text"));
			}
			else if (Operators.CompareString(strXmlTagName, "nodeCostCurrency", false) == 0)
			{
				MyPortfolioDataRootNode mpnDataRoot = (MyPortfolioDataRootNode)nodeParent.Parent.Parent;
				string strText = HttpUtility.UrlDecode(XmlUtil.GetElementAttributeValue(node, "text"));
				// Keeps only the text between the last "(" and the last ")". For example, "Euro
				// (EUR)" becomes "EUR". Text without both brackets is kept whole.
				int nParenIndexL = strText.LastIndexOf('(');
				int nParenIndexR = strText.LastIndexOf(')');
				if (nParenIndexL >= 0 & nParenIndexR >= 0)
				{
					strText = strText.Substring(nParenIndexL + 1, nParenIndexR - nParenIndexL - 1);
				}
				nodeNew = this.createDataNode(mpnDataRoot.UserSelections);
				nodeNew.NodeType = strXmlTagName;
				nodeNew.TextData = strText;
			}
			else if (Operators.CompareString(strXmlTagName, "nodeOrgChartRoot", false) == 0)
			{
				nodeNew = (MyPortfolioNode)this.createDataRootNode(nodeParent, "com.galdalor.pelnevan.synergy.OrgChartBuilderPlugin");
			}
			else if (Operators.CompareString(strXmlTagName, "nodeSerializedData", false) == 0)
			{
				nodeNew = this.createDataNode(nodeParent);
				nodeNew.NodeType = strXmlTagName;
				// The text attribute is URL-decoded straight into bytes, and the label is fixed
				// rather than taken from the attribute.
				nodeNew.ByteData = HttpUtility.UrlDecodeToBytes(XmlUtil.GetElementAttribute(node, "text"));
				nodeNew.Label = "Serialized Data";
			}
			else if (nodeParent != null)
			{
				string strParentTagName = nodeParent.XmlTagName;
				if (Operators.CompareString(strParentTagName, "Specifications", false) == 0)
				{
					// nodeLanguage and, further down, nodeApplicationVersion are dropped. Every
					// specification entry leaves nodeNew null, so their children are never
					// visited.
					if (Operators.CompareString(strXmlTagName, "nodeLanguage", false) != 0)
					{
						if (Operators.CompareString(strXmlTagName, "nodeLocale", false) == 0)
						{
							string strValue = XmlUtil.GetElementAttributeValue(node, "text");
							nodeParent.SetChildNodeData("specs.locale", strValue, com.galdalor.pelnevan.synergy.pluginAPI.My.Resources.Resources.LBL_LOCALE, strValue);
						}
						else if (Operators.CompareString(strXmlTagName, "nodeDate", false) == 0)
						{
							// Replaces only the date part of the stored creation time. The new
							// date text is joined to the stored time, formatted with the legacy
							// long-time pattern "T", and the result is parsed back. specs.created
							// must already hold a long produced by DateTime.ToBinary, or
							// long.Parse throws.
							DateTime dtCreated = DateTime.FromBinary(long.Parse(Conversions.ToString(nodeParent.GetChildNodeData("specs.created", false))));
							string strText = XmlUtil.GetElementAttributeValue(node, "text") + " " + dtCreated.ToString("T", fmtDateLocalized);
							DateTime dtCreatedNew = DateTime.Parse(strText, fmtDateLocalized);
							nodeParent.SetChildNodeData("specs.created", Conversions.ToString(dtCreatedNew.ToBinary()), com.galdalor.pelnevan.synergy.pluginAPI.My.Resources.Resources.LBL_CREATED, strText);
							// lastModified is set to the same merged value as created.
							nodeParent.SetChildNodeData("specs.lastModified", Conversions.ToString(dtCreatedNew.ToBinary()), com.galdalor.pelnevan.synergy.pluginAPI.My.Resources.Resources.LBL_CREATED, strText);
						}
						else if (Operators.CompareString(strXmlTagName, "nodeTime", false) == 0)
						{
							DateTime dtCreated = DateTime.FromBinary(long.Parse(Conversions.ToString(nodeParent.GetChildNodeData("specs.created", false))));
							// Mirror of nodeDate: the stored date, formatted with the short-date
							// pattern "d", is joined to the new time text. Both parts use
							// fmtDateLocalized, so the string round-trips through DateTime.Parse.
							string strText = dtCreated.ToString("d", fmtDateLocalized) + " " + XmlUtil.GetElementAttributeValue(node, "text");
							DateTime dtCreatedNew = DateTime.Parse(strText, fmtDateLocalized);
							nodeParent.SetChildNodeData("specs.created", Conversions.ToString(dtCreatedNew.ToBinary()), com.galdalor.pelnevan.synergy.pluginAPI.My.Resources.Resources.LBL_CREATED, strText);
							nodeParent.SetChildNodeData("specs.lastModified", Conversions.ToString(dtCreatedNew.ToBinary()), com.galdalor.pelnevan.synergy.pluginAPI.My.Resources.Resources.LBL_CREATED, strText);
						}
						else if (Operators.CompareString(strXmlTagName, "nodeApplicationVersion", false) != 0)
						{
							if (Operators.CompareString(strXmlTagName, "nodeDatabaseVersion", false) == 0)
							{
								string strValue = XmlUtil.GetElementAttributeValue(node, "text");
								nodeParent.SetChildNodeData("specs.databaseVersion", strValue, com.galdalor.pelnevan.synergy.pluginAPI.My.Resources.Resources.LBL_DATABASE_VERSION, strValue);
							}
							else if (Operators.CompareString(strXmlTagName, "nodeDatabaseSource", false) == 0)
							{
								string strValue = XmlUtil.GetElementAttributeValue(node, "text");
								nodeParent.SetChildNodeData("specs.databaseSource", strValue, com.galdalor.pelnevan.synergy.pluginAPI.My.Resources.Resources.LBL_DATABASE_SOURCE, strValue);
							}
						}
					}
				}
				else if (Operators.CompareString(strParentTagName, "UserSelections", false) == 0 | Operators.CompareString(strParentTagName, "Results", false) == 0 | Operators.CompareString(strParentTagName, "Data", false) == 0)
				{
					// Any unknown element under these sections becomes a generic data node, with
					// the old tag name as NodeType and the text attribute as data.
					string strText = XmlUtil.GetElementAttributeValue(node, "text");
					nodeNew = Instance.createDataNode(nodeParent);
					nodeNew.TextData = strText;
					nodeNew.NodeType = strXmlTagName;
				}
				else if (Operators.CompareString(strParentTagName, "DataRootNode", false) == 0)
				{
					// Layout depends on which plugin owns the data root, identified by its
					// NodeType. Roots of other plugins ignore unknown children.
					MyPortfolioDataRootNode mpnDataRoot = (MyPortfolioDataRootNode)nodeParent;
					string strDataRootType = mpnDataRoot.NodeType;
					if (Operators.CompareString(strDataRootType, "com.galdalor.pelnevan.synergy.GreenVisualizerPlugin", false) == 0)
					{
						// For the green visualizer, cabinet specifications and components roots go
						// under UserSelections and the costs root goes under Results. Any other
						// tag is dropped.
						if (Operators.CompareString(strXmlTagName, "nodeCabinetSpecificationsRoot", false) != 0 && Operators.CompareString(strXmlTagName, "nodeComponentsRoot", false) != 0)
						{
							if (Operators.CompareString(strXmlTagName, "nodeCostsRoot", false) == 0)
							{
								nodeNew = Instance.createDataNode(mpnDataRoot.Results);
								nodeNew.NodeType = strXmlTagName;
							}
						}
						else
						{
							nodeNew = Instance.createDataNode(mpnDataRoot.UserSelections);
							nodeNew.NodeType = strXmlTagName;
						}
					}
					else if (Operators.CompareString(strDataRootType, "com.galdalor.pelnevan.synergy.OrgChartBuilderPlugin", false) == 0)
					{
						// For the org chart builder, nodeDataRoot is mapped onto the existing
						// UserSelections section, and every other tag becomes a new node under
						// Results.
						if (Operators.CompareString(strXmlTagName, "nodeDataRoot", false) == 0)
						{
							nodeNew = mpnDataRoot.UserSelections;
							bCopyProperties = false;
						}
						else
						{
							nodeNew = Instance.createDataNode(mpnDataRoot.Results);
							nodeNew.NodeType = strXmlTagName;
						}
					}
				}
			}
			if (nodeNew != null)
			{
				if (bCopyProperties)
				{
					int nImageIndex = 0;
					// An existing label, such as the fixed "Serialized Data", is not overwritten
					// by the text attribute.
					if (nodeNew.Label.Length <= 0)
					{
						nodeNew.Label = XmlUtil.GetElementAttribute(node, "text");
					}
					// Image indices are only set when the attribute parses as an integer.
					// Otherwise the node keeps its current values.
					if (XmlUtil.GetElementAttributeInteger(node, "imageindex", ref nImageIndex))
					{
						nodeNew.ImageIndex = nImageIndex;
					}
					if (XmlUtil.GetElementAttributeInteger(node, "selectedimageindex", ref nImageIndex))
					{
						nodeNew.SelectedImageIndex = nImageIndex;
					}
				}
				if (bSearchChildren)
				{
					IEnumerator enumerator = node.ChildNodes.GetEnumerator();
					while (enumerator.MoveNext())
					{
						XmlNode xmlNode = (XmlNode)enumerator.Current;
						MyPortfolioNode nodeChild = this.createNodeFromOldXml(xmlNode, nodeNew);
					}
				}
			}
			return nodeNew;
		}

		public MyPortfolioDataRootNode createDataRootNode(ISynergyPlugin plugin)
		{
			return this.createDataRootNode(null, plugin);
		}

		/// <summary>
		/// Resolves the plugin by ID through the plugin manager. If the created root still has an
		/// empty NodeType or Label, the plugin ID is used for both. This is the case when no plugin
		/// was returned, for example. The object return type is why callers cast the result.
		/// </summary>
		protected object createDataRootNode(MyPortfolioNode nodeParent, string strPluginId)
		{
			ISynergyPlugin plugin = SynergyPluginManager.getInstance().getPluginById(strPluginId);
			MyPortfolioDataRootNode mpnDataRoot = this.createDataRootNode(nodeParent, plugin);
			if (mpnDataRoot != null && strPluginId != null)
			{
				if (mpnDataRoot.NodeType.Length <= 0)
				{
					mpnDataRoot.NodeType = strPluginId;
				}
				if (mpnDataRoot.Label.Length <= 0)
				{
					mpnDataRoot.Label = strPluginId;
				}
			}
			return mpnDataRoot;
		}

		/// <summary>
		/// With a plugin, NodeType becomes its getPluginId value. With a null plugin the node is
		/// still created, without a type.
		/// </summary>
		protected MyPortfolioDataRootNode createDataRootNode(MyPortfolioNode nodeParent, ISynergyPlugin plugin)
		{
			MyPortfolioDataRootNode node = new MyPortfolioDataRootNode(nodeParent, plugin);
			if (node != null && plugin != null)
			{
				node.NodeType = plugin.getPluginId();
			}
			return node;
		}



		public MyPortfolioDataRootNode createDataRootNode(GaldaLor_Synergy_Plugin_Interfaces.IPlugin plugin)
		{
			return this.createDataRootNode(null, plugin);
		}

		/// <summary>
		/// Same as the ISynergyPlugin overload, but the type comes from the Id property of the
		/// newer plugin interface.
		/// </summary>
		protected MyPortfolioDataRootNode createDataRootNode(MyPortfolioNode nodeParent, GaldaLor_Synergy_Plugin_Interfaces.IPlugin plugin)
		{
			MyPortfolioDataRootNode node = new MyPortfolioDataRootNode(nodeParent, plugin);
			if (node != null && plugin != null)
			{
				node.NodeType = plugin.Id;
			}
			return node;
		}



		/// <summary>
		/// Base factory for generic data nodes. The overloads below build on it.
		/// </summary>
		public MyPortfolioNode createDataNode(MyPortfolioNode nodeParent)
		{
			return new MyPortfolioNode(nodeParent);
		}

		/// <summary>
		/// Sets both image indices to the same value. The label is "prefix: value" when a prefix is
		/// given, so "Cost" and "12" give "Cost: 12". TextData is the label value unless
		/// strDataValue is supplied.
		/// </summary>
		public MyPortfolioNode createDataNode(MyPortfolioNode nodeParent, string strNodeType, int nImageIndex, string strLabelPrefix, string strLabelValue, string strDataValue = null)
		{
			MyPortfolioNode node = this.createDataNode(nodeParent);
			if (node != null)
			{
				node.NodeType = strNodeType;
				node.ImageIndex = nImageIndex;
				node.SelectedImageIndex = nImageIndex;
				// Interaction.IIf evaluates both branches, so string.Format runs even when the
				// prefix is null. Only the selected result is used.
				node.Label = Conversions.ToString(Interaction.IIf(strLabelPrefix != null, string.Format("{0}: {1}", strLabelPrefix, strLabelValue), strLabelValue));
				node.TextData = Conversions.ToString(Interaction.IIf(strDataValue == null, strLabelValue, strDataValue));
			}
			return node;
		}

		/// <summary>
		/// Same labelling as createDataNode, but stores raw bytes instead of text data.
		/// </summary>
		public MyPortfolioNode createByteDataNode(MyPortfolioNode nodeParent, string strNodeType, int nImageIndex, string strLabelPrefix, string strLabelValue, byte[] arrByteData)
		{
			MyPortfolioNode node = this.createDataNode(nodeParent);
			if (node != null)
			{
				node.NodeType = strNodeType;
				node.ImageIndex = nImageIndex;
				node.SelectedImageIndex = nImageIndex;
				node.Label = Conversions.ToString(Interaction.IIf(strLabelPrefix != null, string.Format("{0}: {1}", strLabelPrefix, strLabelValue), strLabelValue));
				node.ByteData = arrByteData;
			}
			return node;
		}

		/// <summary>
		/// Stamps a new solution with a fresh ID, the current user's login as both activation ID
		/// and creator, the framework version, and the local creation time.
		/// </summary>
		public MyPortfolioSolution createSolutionNode(MyPortfolioNode nodeParent)
		{
			MyPortfolioSolution snNew = new MyPortfolioSolution(nodeParent);
			snNew.updateSolutionID();
			snNew.ActivationID = SynergyUserCredentials.Instance.UserInfo.Login;
			snNew.FrameworkVersion = AssemblyUtil.Instance.GetSynergyFrameworkVersion().ToString();
			snNew.CreatedBy = SynergyUserCredentials.Instance.UserInfo.Login;
			snNew.CreatedByFullName = SynergyUserCredentials.Instance.UserInfo.FullName;
			snNew.CreatedDate = DateTime.Now;
			return snNew;
		}

		/// <summary>
		/// Copies a node by serialising it with toXML and parsing the result back with the
		/// new-format reader. The copy has no parent, and only what toXML writes survives.
		/// Legacy-format output would come back as null.
		/// </summary>
		public MyPortfolioNode cloneNode(MyPortfolioNode mpNode)
		{
			MyPortfolioNode mpnNode;
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.InnerXml = mpNode.toXML("");
			XmlNode node = xmlDoc.DocumentElement;
			if (node == null)
			{
				node = xmlDoc.FirstChild;
			}
			mpnNode = this.createNodeFromXml(node, null);
			return mpnNode;
		}

		/// <summary>
		/// Builds an empty portfolio: a root labelled "All Projects" with three system folders.
		/// Each folder is constructed with the root as its parent and is not added here in any
		/// other way.
		/// </summary>
		public MyPortfolioRoot createNewPortfolio()
		{
			MyPortfolioFolder mpfFolder;
			MyPortfolioRoot mprRoot = new MyPortfolioRoot();
			mprRoot.Label = "All Projects";
			mpfFolder = new MyPortfolioFolder(mprRoot, true);
			mpfFolder.Label = "My Projects";
			mpfFolder = new MyPortfolioFolder(mprRoot, true);
			mpfFolder.Label = "Templates";
			mpfFolder = new MyPortfolioFolder(mprRoot, true);
			mpfFolder.Label = "Modeling";

			return mprRoot;
		}

		/// <summary>
		/// Builds the WinForms node and its subtree depth first. Each node is appended to its
		/// parent only after its own children are built. A node that getDisplayNode hides returns
		/// null, and its whole subtree is left out.
		/// </summary>
		public TreeNode createTreeNode(MyPortfolioNode mprNode, TreeNode tnParentNode = null, bool bDisplayAll = false, bool bDisplayDataDetails = true)
		{
			TreeNode tnResults = null;
			if (this.getDisplayNode(mprNode, bDisplayAll, bDisplayDataDetails))
			{
				string strText = mprNode.Label;
				// Long labels are cut to 50 characters plus "...". A 60-character label becomes 53
				// characters on screen, while the full label stays on the Tag node.
				if (strText.Length > 50)
				{
					strText = strText.Substring(0, 50) + "...";
				}
				tnResults = new TreeNode();
				tnResults.Text = strText;
				tnResults.Tag = mprNode;
				tnResults.ImageIndex = mprNode.ImageIndex;
				tnResults.SelectedImageIndex = mprNode.SelectedImageIndex;
				bool bDisplayChildNodes = this.getDisplayChildNodes(mprNode, bDisplayAll, bDisplayDataDetails);
				if (bDisplayChildNodes && mprNode.Children != null)
				{
					List<MyPortfolioNode>.Enumerator enumerator = mprNode.Children.GetEnumerator();
					while (enumerator.MoveNext())
					{
						MyPortfolioNode mpnChild = enumerator.Current;
						TreeNode tnChild = this.createTreeNode(mpnChild, tnResults, bDisplayAll, bDisplayDataDetails);
					}
				}
				if (tnParentNode != null)
				{
					tnParentNode.Nodes.Add(tnResults);
				}
			}
			return tnResults;
		}

		/// <summary>
		/// Syncfusion counterpart of createTreeNode, with the same filtering and truncation. It
		/// also applies image slots, a help hint and an approval marker.
		/// </summary>
		public global::Syncfusion.Windows.Forms.Tools.TreeNodeAdv createTreeNodeAdv(MyPortfolioNode mprNode, global::Syncfusion.Windows.Forms.Tools.TreeNodeAdv tnParentNode = null, bool bDisplayAll = false, bool bDisplayDataDetails = true)
		{
			global::Syncfusion.Windows.Forms.Tools.TreeNodeAdv tnResults = null;
			if (this.getDisplayNode(mprNode, bDisplayAll, bDisplayDataDetails))
			{
				string strText = mprNode.Label;
				if (strText.Length > 50)
				{
					strText = strText.Substring(0, 50) + "...";
				}
				tnResults = new global::Syncfusion.Windows.Forms.Tools.TreeNodeAdv();
				tnResults.Text = strText;
				tnResults.Tag = mprNode;
				// The no-children and closed states both use ImageIndex. The open state uses
				// SelectedImageIndex.
				tnResults.NoChildrenImgIndex = mprNode.ImageIndex;
				tnResults.ClosedImgIndex = mprNode.ImageIndex;
				tnResults.OpenImgIndex = mprNode.SelectedImageIndex;
				if (Operators.CompareString(mprNode.NodeType, "xmlInputResultForMyPortfolio", false) == 0)
				{
					tnResults.HelpText = "Right click to Copy XML inputs to Clipboard";
				}
				bool lIsApproved = false;
				bool bDisplayChildNodes = this.getDisplayChildNodes(mprNode, bDisplayAll, bDisplayDataDetails);
				if (mprNode is MyPortfolioDataRootNode)
				{
					MyPortfolioDataRootNode mpnDataRoot = (MyPortfolioDataRootNode)mprNode;
					// Rendering a data root replaces its Location with a new MyPortfolioLocation
					// each time, so building the tree changes the model node.
					mpnDataRoot.Location = new MyPortfolioLocation(mpnDataRoot);
					lIsApproved = mpnDataRoot.Authoritative;
				}
				else if (mprNode is MyPortfolioSolution)
				{
					MyPortfolioSolution mpnSn = (MyPortfolioSolution)mprNode;
					// A solution counts as approved only when its state is exactly "As Built". A
					// data root counts when it is Authoritative.
					lIsApproved = (Operators.CompareString(mpnSn.SolutionState, "As Built", false) == 0);
				}
				if (lIsApproved)
				{
					int[] lftImgIndex = new int[1]
					{
					33
					};
					// Approved nodes get left image index 33 and dark green text.
					tnResults.LeftImageIndices = lftImgIndex;
					tnResults.TextColor = Color.DarkGreen;
				}
				if (bDisplayChildNodes && mprNode.Children != null)
				{
					IEnumerator enumerator = mprNode.Children.GetEnumerator();
					while (enumerator.MoveNext())
					{
						MyPortfolioNode mpnChild = (MyPortfolioNode)enumerator.Current;
						global::Syncfusion.Windows.Forms.Tools.TreeNodeAdv tnChild = this.createTreeNodeAdv(mpnChild, tnResults, bDisplayAll, bDisplayDataDetails);
					}
				}
				if (tnParentNode != null)
				{
					tnParentNode.Nodes.Add(tnResults);
				}
			}
			return tnResults;
		}

		/// <summary>
		/// By default, children are shown when the node has any and either everything is displayed
		/// or they are not marked hidden. Data roots and appointments ignore both flags and follow
		/// bDisplayDataDetails alone, even with no children. Callers still check Children for null.
		/// </summary>
		private bool getDisplayChildNodes(MyPortfolioNode mpNode, bool bDisplayAll, bool bDisplayDataDetails)
		{
			bool bResults = false;
			if (mpNode != null)
			{
				bResults = (mpNode.HasChildren && (bDisplayAll || !mpNode.HideChildren));
				if (mpNode is MyPortfolioDataRootNode || mpNode is MyPortfolioAppointment)
				{
					bResults = bDisplayDataDetails;
				}
			}

			return bResults;
		}

		/// <summary>
		/// A node is shown unless it is hidden and bDisplayAll is false. Solution data, and a data
		/// container directly under a solution whose first child is solution data, follow
		/// bDisplayDataDetails instead.
		/// </summary>
		private bool getDisplayNode(MyPortfolioNode mpNode, bool bDisplayAll, bool bDisplayDataDetails)
		{
			bool bResults = false;
			if (mpNode != null)
			{
				bResults = (bDisplayAll || !mpNode.HideNode);
				if (mpNode is MyPortfolioSolutionData)
				{
					bResults = bDisplayDataDetails;
				}
				else if (mpNode is MyPortfolioDataContainer && mpNode.Parent != null && mpNode.Parent is MyPortfolioSolution && mpNode.HasChildren && mpNode.Children[0] is MyPortfolioSolutionData)
				{
					bResults = bDisplayDataDetails;
				}
			}
			return bResults;
		}

	}
}
