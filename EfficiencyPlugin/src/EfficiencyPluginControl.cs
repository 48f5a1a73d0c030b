/*
 * The plug-in's Windows Forms view: the workloads, a chart of the engine's results chosen from the
 * automatic series factories, and the buttons that raise StartWizard, StartWorkbench, ExportToFile
 * and SaveToMyPortfolio.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using GaldaLor.Synergy.EfficiencyPlugin.Interface;
using GaldaLor.Synergy.EfficiencyPlugin.Interface.Workbench.Graphs.Controls;
using GaldaLor.Synergy.EfficiencyPlugin.Logic;
using GaldaLor.Synergy.EfficiencyPlugin.Logic.Reports.Specific;

namespace GaldaLor.Synergy.EfficiencyPlugin
{
    /// <summary>
    /// Builds its whole layout in the constructor and does no work of its own on a button click:
    /// each toolbar button only raises one of the four events, so a host must subscribe to them for
    /// the buttons to have any effect.
    /// </summary>
    public class EfficiencyPluginControl : UserControl
    {
        private readonly ListBox useCaseList;
        private readonly ComboBox chartChoice;
        private readonly SeriesFactoryChartControl chart;

        /// <summary>
        /// The engine must not be null, because its PropertyChanged event is subscribed below;
        /// EfficiencyEngine is set first because ShowUseCases reads it during construction.
        /// </summary>
        public EfficiencyPluginControl(EfficiencyEngine engine)
        {
            EfficiencyEngine = engine;
            MinimumSize = new System.Drawing.Size(640, 480);

            var toolStrip = new ToolStrip { Dock = DockStyle.Top };
            toolStrip.Items.Add("Add workload...", null, (s, e) => OnStartWizard(new StartWizardEventArgs()));
            // This handler reads useCaseList, which is only assigned further down; that is fine
            // because it runs at click time, after construction. With nothing selected the click
            // does nothing, and the cast throws if the selected item is not an IUseCase.
            toolStrip.Items.Add("Edit workload...", null, (s, e) =>
            {
                if (useCaseList.SelectedItem != null)
                {
                    OnStartWizard(new StartWizardEventArgs((IUseCase)useCaseList.SelectedItem, true));
                }
            });
            // Each event is checked for null before it is raised, because invoking an event with
            // no subscribers would throw a NullReferenceException.
            toolStrip.Items.Add("Workbench", null, (s, e) => { if (StartWorkbench != null) StartWorkbench(this, EventArgs.Empty); });
            toolStrip.Items.Add("Export...", null, (s, e) => { if (ExportToFile != null) ExportToFile(this, EventArgs.Empty); });
            toolStrip.Items.Add("Save", null, (s, e) => { if (SaveToMyPortfolio != null) SaveToMyPortfolio(this, EventArgs.Empty); });

            useCaseList = new ListBox { Dock = DockStyle.Left, Width = 200 };
            chartChoice = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Title" };
            // A MaximumSize of (0, 0) means no size limit in Windows Forms.
            chart = new SeriesFactoryChartControl { Dock = DockStyle.Fill, MaximumSize = new System.Drawing.Size(0, 0) };
            // The choices are filled once, with nothing selected, so the chart has no series
            // factory until the user picks one or ShowWorkbench is called.
            foreach (ISeriesFactory factory in SeriesFactoryFinder.FindSortedAutomaticSeriesFactories())
            {
                chartChoice.Items.Add(factory);
            }
            // Setting SelectedIndex in code also raises this event, which is how ShowWorkbench
            // reaches the chart.
            chartChoice.SelectedIndexChanged += (s, e) => chart.SeriesFactory = (ISeriesFactory)chartChoice.SelectedItem;

            var chartPanel = new Panel { Dock = DockStyle.Fill };
            chartPanel.Controls.Add(chart);
            // Windows Forms docks from the control added last to the control added first, so
            // chartChoice takes the top strip and chart fills what remains.
            chartPanel.Controls.Add(chartChoice);
            // For the same reason, the toolbar is docked at the top first, the list then takes the
            // left side, and chartPanel fills the rest.
            Controls.Add(chartPanel);
            Controls.Add(useCaseList);
            Controls.Add(toolStrip);

            // The list is rebuilt only for the "UseCases" property; other engine changes leave it
            // as it is.
            engine.PropertyChanged += (s, e) => { if (e.PropertyName == "UseCases") ShowUseCases(); };
            ShowUseCases();
            chart.EfficiencyEngine = engine;
        }

        public event StartWizardEventHandler StartWizard;
        public event StartWorkbenchEventHandler StartWorkbench;
        public event ExportToFileEventHandler ExportToFile;
        public event SaveToMyPortfolioEventHandler SaveToMyPortfolio;

        public EfficiencyEngine EfficiencyEngine { get; private set; }

        /// <summary>Shows the first chart, the workbench of the engine's results.</summary>
        public void ShowWorkbench()
        {
            // Without this guard, setting index 0 on an empty list would throw. If 0 is already
            // selected, no change event is raised, and the chart keeps the factory it already
            // shows.
            if (chartChoice.Items.Count > 0)
            {
                chartChoice.SelectedIndex = 0;
            }
        }

        private void OnStartWizard(StartWizardEventArgs e)
        {
            if (StartWizard != null)
            {
                StartWizard(this, e);
            }
        }

        private void ShowUseCases()
        {
            // The list is rebuilt in full, so any current selection is lost. Cast<object> is
            // needed because AddRange takes an object array.
            useCaseList.Items.Clear();
            useCaseList.Items.AddRange(EfficiencyEngine.UseCases.Cast<object>().ToArray());
        }
    }
}
