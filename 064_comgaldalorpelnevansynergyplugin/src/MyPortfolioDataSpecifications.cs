/*
 * Keeps a fixed set of metadata entries, such as identity, timestamps, locale, versions, data
 * source and publishing flags, as hidden child data nodes of a portfolio node, each found by its
 * "specs.*" type string. Constructors create the entries by calling updateDataID and then an
 * updateSpecs overload. The plugin-based overloads fill in defaults and pass everything to the
 * four-argument updateSpecs. Every entry is written with reuse enabled, so rerunning either method
 * overwrites existing children instead of adding duplicates. The properties read and write those
 * children's TextData, storing dates as DateTime.ToBinary text and flags as "True"/"False".
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using GaldaLor.Synergy.BootStrap;
using GaldaLor.Synergy.Plugin.Interfaces;
using SNYCM = GaldaLor.Synergy.Common;


namespace com.galdalor.pelnevan.synergy.pluginAPI
{
	public class MyPortfolioDataSpecifications : MyPortfolioDataContainer
	{
		internal const string XML_TAG_NAME = "Specifications";

		/// <summary>
		/// Node type keys: each names one child data node, and the getters and setters below look
		/// children up by these exact strings. NodeType is written to XML, so changing one stops
		/// saved entries from being found.
		/// </summary>
		internal const string strTypeLocale = "specs.locale";
		internal const string strTypeCreated = "specs.created";
		internal const string strTypeLastModified = "specs.lastModified";
		internal const string strTypeDataId = "specs.dataId";
		internal const string strTypeAppVersion = "specs.applicationVersion";
		internal const string strTypePluginVersion = "specs.pluginVersion";
		internal const string strTypePluginId = "specs.pluginId";
		internal const string strTypePluginName = "specs.pluginName";
		internal const string strTypeDatabaseVersion = "specs.databaseVersion";
		internal const string strTypeDatabaseSource = "specs.databaseSource";
		internal const string strTypeAuthoritativeResult = "specs.authoritativeResult";
		internal const string strTypeCanPublish = "specs.canPublish";
		internal const string strTypeDenySolutionAsSold = "specs.denySolutionAsSold";
		internal const string strTypeDenySolutionAsBuilt = "specs.denySolutionAsBuilt";
		internal const string strTypeDenyAuthoritative = "specs.denyAuthoritative";

		public MyPortfolioDataSpecifications(MyPortfolioNode nodeParent, ISynergyPlugin plugin = null) : base(nodeParent, XML_TAG_NAME, 2)
		{
			Label = My.Resources.Resources.LBL_DATA_SPECS;
			HideNode = true;

			updateDataID();
			updateSpecs(plugin, null, null);
		}

		/// <summary>
		/// Unlike the other constructor, this one dereferences plugin directly, so it must not be
		/// null. It passes the plugin name as database source and its version text as database
		/// version.
		/// </summary>
		public MyPortfolioDataSpecifications(MyPortfolioNode nodeParent, GaldaLor.Synergy.Plugin.Interfaces.IPlugin plugin) : base(nodeParent, XML_TAG_NAME, 2)
		{
			Label = My.Resources.Resources.LBL_DATA_SPECS;
			HideNode = true;

			updateDataID();
			updateSpecs(plugin.Id, plugin.Version, plugin.Name, plugin.Version.ToString());
		}

		/// <summary>
		/// Assigns a new unique id and sets both Created and LastModified to now. Calling it again
		/// replaces the id and resets Created, since all three nodes are reused.
		/// </summary>
		public void updateDataID()
		{
			object genUniqueId;
			int imageIdx;

			genUniqueId = MyPortfolioNode.generateUniqueID();
			imageIdx = 2;

			var dateTimeNow = System.DateTime.Now;
			// The label uses the current culture's short date and time, while the stored data is
			// the ToBinary value, which keeps the DateTimeKind and round-trips through
			// DateTime.FromBinary in the Created and LastModified getters.
			string strDate = string.Format("{0} {1}", dateTimeNow.ToShortDateString(), dateTimeNow.ToShortTimeString());
			string strDateBin = dateTimeNow.ToBinary().ToString();

			createDataNode(strTypeDataId, imageIdx, My.Resources.Resources.LBL_DATA_ID, Conversions.ToString(genUniqueId), Conversions.ToString(genUniqueId), true);
			createDataNode(strTypeCreated, imageIdx, My.Resources.Resources.LBL_CREATED, strDate, strDateBin, true);
			createDataNode(strTypeLastModified, imageIdx, My.Resources.Resources.LBL_LAST_MODIFIED, strDate, strDateBin, true);
		}

		public void updateSpecs(ISynergyPlugin plugin, string strDatabaseSource, string strDatabaseVersion)
		{
			System.Version pluginVersion = new System.Version(0,0,0,0);
			string pluginId = string.Empty;
			string pluginName = string.Empty;

			if (plugin != null)
			{
				pluginVersion = plugin.getPluginVersion();
				pluginId = plugin.getPluginId();
				pluginName = plugin.getPluginName();
			}

			if (strDatabaseVersion == null)
			{
				strDatabaseVersion = pluginVersion.ToString();
			}

			if (strDatabaseSource == null)
			{
				strDatabaseSource = pluginName;
			}

			updateSpecs(pluginId, pluginVersion, strDatabaseSource, strDatabaseVersion);
		}

		/// <summary>
		/// Same defaulting as the ISynergyPlugin overload, reading the IPlugin Version, Id and Name
		/// properties instead.
		/// </summary>
		public void updateSpecs(GaldaLor.Synergy.Plugin.Interfaces.IPlugin plugin, string strDatabaseSource, string strDatabaseVersion)
		{
			System.Version pluginVersion = new System.Version(0,0,0,0);
			string pluginId = string.Empty;
			string pluginName = string.Empty;

			if (plugin != null)
			{
				pluginVersion = plugin.Version;
				pluginId = plugin.Id;
				pluginName = plugin.Name;
			}

			if (strDatabaseVersion == null)
			{
				strDatabaseVersion = pluginVersion.ToString();
			}

			if (strDatabaseSource == null)
			{
				strDatabaseSource = pluginName;
			}

			updateSpecs(pluginId, pluginVersion, strDatabaseSource, strDatabaseVersion);
		}

		/// <summary>
		/// Refreshes LastModified, locale and framework version, then writes the plugin and
		/// database entries and resets all five flags to their defaults (only CanPublish true). Any
		/// earlier flag changes are lost on each call.
		/// </summary>
		public void updateSpecs(string pluginId, System.Version pluginVersion, string strDatabaseSource, string strDatabaseVersion)
		{
			System.Version synergyFrameworkVersion;
			var dateTimeNow = DateAndTime.Now;
			var curCulture = System.Globalization.CultureInfo.CurrentCulture;
			synergyFrameworkVersion = AssemblyUtil.Instance.GetSynergyFrameworkVersion();
			int imageIdx = 2;

			string strDate = string.Format("{0} {1}", dateTimeNow.ToShortDateString(), dateTimeNow.ToShortTimeString());
			string strDateBin = dateTimeNow.ToBinary().ToString();
			createDataNode(strTypeLastModified, imageIdx, My.Resources.Resources.LBL_LAST_MODIFIED, strDate, strDateBin, true);

			// The label shows the culture's DisplayName, but the stored data is its Name, which is
			// what Locale returns.
			createDataNode(strTypeLocale, imageIdx, My.Resources.Resources.LBL_LOCALE, curCulture.DisplayName, curCulture.Name, true);
			createDataNode(strTypeAppVersion, imageIdx, My.Resources.Resources.LBL_APP_VERSION, synergyFrameworkVersion.ToString(), synergyFrameworkVersion.ToString(), true);

			string strVersionPlugin = pluginVersion.ToString();
			if (strDatabaseVersion == null)
			{
				strDatabaseVersion = strVersionPlugin;
			}

			createDataNode(strTypePluginVersion, imageIdx, My.Resources.Resources.LBL_PLUGIN_VERSION, strVersionPlugin, strVersionPlugin, true);
			createDataNode(strTypePluginId, imageIdx, My.Resources.Resources.LBL_PLUGIN_ID, pluginId, pluginId, true);
			// The plugin-name entry takes strDatabaseSource; the wrapper overloads default that to
			// the plugin name when no source is given.
			createDataNode(strTypePluginName, imageIdx, My.Resources.Resources.LBL_PLUGIN_NAME, strDatabaseSource, strDatabaseSource, true);
			createDataNode(strTypeDatabaseVersion, imageIdx, My.Resources.Resources.LBL_DATABASE_VERSION, strDatabaseVersion, strDatabaseVersion, true);
			createDataNode(strTypeDatabaseSource, imageIdx, My.Resources.Resources.LBL_DATABASE_SOURCE, strDatabaseSource, strDatabaseSource, true);
			createDataNode(strTypeAuthoritativeResult, imageIdx, My.Resources.Resources.LBL_AUTHORITATIVE_RESULT, false.ToString(), false.ToString(), true);
			createDataNode(strTypeCanPublish, imageIdx, My.Resources.Resources.LBL_CAN_PUBLISH, true.ToString(), true.ToString(), true);
			createDataNode(strTypeDenySolutionAsSold, imageIdx, My.Resources.Resources.LBL_DENY_SOLUTION_AS_SOLD, false.ToString(), false.ToString(), true);
			createDataNode(strTypeDenySolutionAsBuilt, imageIdx, My.Resources.Resources.LBL_DENY_SOLUTION_AS_BUILT, false.ToString(), false.ToString(), true);
			createDataNode(strTypeDenyAuthoritative, imageIdx, My.Resources.Resources.LBL_DENY_AUTHORITATIVE, false.ToString(), false.ToString(), true);
		}

		/// <summary>
		/// Like all getters here, a missing child yields an empty string from GetChildNodeData.
		/// </summary>
		public string Locale => (string)GetChildNodeData(strTypeLocale);
		public System.DateTime Created
		{
			get
			{
				var strDate = (string)GetChildNodeData(strTypeCreated);
				// Throws FormatException if the entry is missing or empty, since long.Parse then
				// gets an empty string.
				return System.DateTime.FromBinary(long.Parse(strDate));
			}
		}
		public System.DateTime LastModified
		{
			get
			{
				var strDate = (string)GetChildNodeData(strTypeLastModified);
				return System.DateTime.FromBinary(long.Parse(strDate));
			}
			set
			{
				// Only the binary value is stored, and it is also used as the label value, so the
				// label no longer shows the readable date set by updateDataID.
				string strDate = value.ToBinary().ToString();

				SetChildNodeData(strTypeLastModified, strDate, My.Resources.Resources.LBL_LAST_MODIFIED, strDate);
			}
		}
		public string DataID => (string)GetChildNodeData(strTypeDataId);
		public string AppVersion => (string)GetChildNodeData(strTypeAppVersion);
		public string PluginVersion => (string)GetChildNodeData(strTypePluginVersion);
		public string PluginID => (string)GetChildNodeData(strTypePluginId);
		public string DatabaseVersion
		{
			get => (string)GetChildNodeData(strTypeDatabaseVersion);
			set => SetChildNodeData(strTypeDatabaseVersion, value, My.Resources.Resources.LBL_DATABASE_VERSION, value);
		}

		public string DatabaseSource
		{
			get => (string)GetChildNodeData(strTypeDatabaseSource);
			set => SetChildNodeData(strTypeDatabaseSource, value, My.Resources.Resources.LBL_DATABASE_SOURCE, value);
		}

		public bool AuthoritativeResult
		{
			// bool.Parse accepts the "True"/"False" text written by the setters and updateSpecs,
			// ignoring case. An absent entry gives an empty string and a FormatException.
			get => bool.Parse((string)GetChildNodeData(strTypeAuthoritativeResult));
			set
			{
				string strBool = value.ToString();
				SetChildNodeData(strTypeAuthoritativeResult, strBool, My.Resources.Resources.LBL_AUTHORITATIVE_RESULT, strBool);
			}
		}

		public bool CanPublish
		{
			get => bool.Parse((string)GetChildNodeData(strTypeCanPublish));
			set
			{
				string strBool = value.ToString();
				SetChildNodeData(strTypeCanPublish, strBool, My.Resources.Resources.LBL_CAN_PUBLISH, strBool);
			}
		}

		public bool DenySolutionAsSold
		{
			get => bool.Parse((string)GetChildNodeData(strTypeDenySolutionAsSold));
			set
			{
				string strBool = value.ToString();
				SetChildNodeData(strTypeDenySolutionAsSold, strBool, My.Resources.Resources.LBL_DENY_SOLUTION_AS_SOLD, strBool);
			}
		}

		public bool DenySolutionAsBuilt
		{
			get => bool.Parse((string)GetChildNodeData(strTypeDenySolutionAsBuilt));
			set
			{
				string strBool = value.ToString();
				SetChildNodeData(strTypeDenySolutionAsBuilt, strBool, My.Resources.Resources.LBL_DENY_SOLUTION_AS_BUILT, strBool);
			}
		}

		public bool DenyAuthoritative
		{
			get => bool.Parse((string)GetChildNodeData(strTypeDenyAuthoritative));
			set
			{
				string strBool = value.ToString();
				SetChildNodeData(strTypeDenyAuthoritative, strBool, My.Resources.Resources.LBL_DENY_AUTHORITATIVE, strBool);
			}
		}
	}
}
