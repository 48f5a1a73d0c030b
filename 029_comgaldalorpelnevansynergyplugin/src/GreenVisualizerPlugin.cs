/*
 * Exposes the Green Visualizer tool to a plugin host that finds it through MEF as an IPlugin. The
 * host reads the fixed name, icons, order and category from its properties. CreateView stores the
 * scenario model, builds and loads the form, and wraps it in a LegacyPluginView.
 * LogReportGeneratedMetric later reads that stored model, so CreateView is expected to run first.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Metrics;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.Plugin;
using GaldaLor.Synergy.Plugin.Interfaces;
using GaldaLor.Synergy.Resources;
using System.ComponentModel.Composition;

namespace com.galdalor.pelnevan.synergy.plugins.greenVisualizer 
{
	/// <summary>
	/// The MEF Export attribute registers this class under the IPlugin contract, so composition can
	/// find it without a direct reference.
	/// </summary>
	[Export(typeof(IPlugin))]
	public class GreenVisualizerPlugin : IPlugin
	{
		public const string PLUGIN_ID   = "com.galdalor.pelnevan.synergy.GreenVisualizerPlugin";
		/// <summary>
		/// The unchecked cast gives int.MinValue (-2147483648), the lowest possible order base.
		/// </summary>
		private const int PLUGIN_ORDER 	= unchecked((int)0x80000000);
		private const string PLUGIN_NAME = "Green Visualizer";

		private ScenarioModel scenarioModel;

		public string ButtonText
		{
			get
			{
				return PLUGIN_NAME;
			}
		}

		public int Order
		{
			get
			{
				// Offsets from the minimum: -2147483648 + 170 = -2147483478. Plugins with a
				// smaller offset get a lower Order.
				return PLUGIN_ORDER + 170;
			}
		}

		public IPluginCategory Category
		{
			get
			{
				return PluginHelper.LegacyTools;
			}
		}

		public UserControl CreateView(ScenarioModel scenarioModel, IPluginContext owner, Project project, 
			ScenarioMetadata scenarioMetadata)
		{
			// Keeps the model so that LogReportGeneratedMetric can later inspect its storage
			// systems.
			this.scenarioModel = scenarioModel;

			frmGreenVisualizer pluginForm = new frmGreenVisualizer(this, scenarioModel, owner);
			// The form is loaded before it is wrapped, so the view is built from an already
			// initialised form.
			pluginForm.LoadForm();

			LegacyPluginView view = new LegacyPluginView(pluginForm);

			view.Background = System.Windows.SystemColors.ControlBrush;
		
			return view; 
		}

		public string HelpUrl
		{
			get
			{
				return string.Empty;
			}
		}

		public string Id
		{
			get
			{
				return PLUGIN_ID;
			}
		}

		public bool IsEnabled()
		{
			return true;
		}

		public bool IsVisible()
		{
			return true;
		}

		public System.Windows.Media.Imaging.BitmapImage JumboPluginBitmap
		{
			get
			{
                return PluginIcons.GreenVisualizer128x128 as System.Windows.Media.Imaging.BitmapImage;
			}
		}

		public System.Windows.Media.Imaging.BitmapImage LargePluginIcon
		{
			get
			{
                return PluginIcons.GreenVisualizer64x64 as System.Windows.Media.Imaging.BitmapImage;
			}
		}

		public System.Windows.Media.Imaging.BitmapImage MediumPluginBitmap
		{
			get
			{
				return PluginIcons.GreenVisualizer48x48 as System.Windows.Media.Imaging.BitmapImage; 
			}
		}

		public string MenuText
		{
			get
			{
				return PLUGIN_NAME;
			}
		}

		public string Name
		{
			get
			{
				return PLUGIN_NAME;
			}
		}

		public System.Windows.Media.Imaging.BitmapImage SmallPluginBitmap
		{
			get
			{
				return PluginIcons.GreenVisualizer32x32 as System.Windows.Media.Imaging.BitmapImage;
			}
		}

		public string SupportEmailAddress
		{
			get
			{
				return string.Empty;
			}
		}

		public System.Windows.Media.Imaging.BitmapImage TinyPluginBitmap
		{
			get
			{
                return PluginIcons.GreenVisualizer16x16 as System.Windows.Media.Imaging.BitmapImage;
			}
		}

		public Version Version
		{
			get
			{
				// The version comes from this plugin's assembly rather than from a constant.
				return PluginHelper.GetPluginVersionFromAssembly(this);
			}
		}

		public ToolbarCloseButtons ToolbarCloseButtons
		{
			get
			{
				return ToolbarCloseButtons.Both;
			}
		}

        public bool LogReportGeneratedMetric(ReportGeneratedMetric.ReportType reportType)
        {
            // Each flag is true when at least one storage system matches. Both flags are false
            // when no model has been stored yet.
            var isImported = scenarioModel != null && scenarioModel.StorageSystems.Any(s => s.IsImported);
            var isCMode = scenarioModel != null && scenarioModel.StorageSystems.Any(s => s.IsCMode);
            
            return ReportGeneratedMetric.Log(reportType, isImported, isCMode, 
                scenarioModel.GetProductLinesString(), PLUGIN_ID);
        }
	}
}
