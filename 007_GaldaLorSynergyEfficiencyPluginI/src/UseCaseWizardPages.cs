/*
 * The use case wizard's general pages: start and finish texts, the solution options grid, the
 * workload type choice, the technology choice and the workload's own property grid.
 */
namespace GaldaLor.Synergy.EfficiencyPlugin.Interface
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using GaldaLor.Synergy.EfficiencyPlugin.Interface.Properties;
    using GaldaLor.Synergy.EfficiencyPlugin.Logic;
    using GaldaLor.Synergy.Wizard;

    /// <summary>
    /// Shows the start text as one label that fills the page. Its other settings stay at
    /// WizardPage's defaults: it is visible in the wizard, NotValidated, and has no title or status
    /// text unless the caller sets them.
    /// </summary>
    public class StartPage : WizardPage
    {
        public StartPage()
        {
            Controls.Add(new Label { Dock = DockStyle.Fill, Text = Resources.StartPage_Text });
        }
    }

    /// <summary>
    /// Works like StartPage but shows the finish text. IsFinishPage is not set here, so Wizard.Next
    /// raises Finished on this page only when whoever builds the wizard sets that flag.
    /// </summary>
    public class FinishPage : WizardPage
    {
        public FinishPage()
        {
            Controls.Add(new Label { Dock = DockStyle.Fill, Text = Resources.FinishPage_Text });
        }
    }

    /// <summary>Edits the engine's solution options; a version change calls OnDataOntapVersionChanged.</summary>
    public class SolutionOptionsPage : WizardPage
    {
        public SolutionOptionsPage(EfficiencyEngine engine)
        {
            EfficiencyEngine = engine;
            // The grid writes edits straight into engine.Options, so they take effect as soon as a
            // cell is committed and this page has no cancel step.
            Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = engine.Options });
            // The callback is reached only when Options raises PropertyChanged. The handler reads
            // OnDataOntapVersionChanged at each event, so the callback can be assigned after
            // construction.
            engine.Options.PropertyChanged += Options_PropertyChanged;
        }

        public EfficiencyEngine EfficiencyEngine { get; private set; }

        public Action OnDataOntapVersionChanged { get; set; }

        private void Options_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The name is compared as an exact, case-sensitive string, so it has to stay equal to
            // the options property's name. Any other property change, or a null callback, is
            // ignored.
            if (e.PropertyName == "DataONTAPVersion" && OnDataOntapVersionChanged != null)
            {
                OnDataOntapVersionChanged();
            }
        }
    }

    public class UseCaseTypeSelectionEventArgs : EventArgs
    {
        public UseCaseTypeSelectionEventArgs(IUseCaseFactory factory, IUseCase useCase)
        {
            Factory = factory;
            UseCase = useCase;
        }

        public IUseCaseFactory Factory { get; private set; }

        public IUseCase UseCase { get; private set; }
    }

    /// <summary>
    /// One link per workload type. Choosing a type makes its use case once (choosing it again hands
    /// back the same one) and raises UseCaseTypeSelected.
    /// </summary>
    public class UseCaseTypeSelectionPage : WizardPage
    {
        /// <summary>
        /// Holds one use case per factory for the page's life. Going back and picking the same
        /// workload type again returns the use case with its earlier edits, not a fresh one.
        /// </summary>
        private readonly Dictionary<IUseCaseFactory, IUseCase> madeUseCases = new Dictionary<IUseCaseFactory, IUseCase>();

        public UseCaseTypeSelectionPage(IEnumerable<IUseCaseFactory> factories)
        {
            var list = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            list.Controls.Add(new Label { Text = Resources.UseCaseSelect_Text, AutoSize = true });
            foreach (IUseCaseFactory factory in factories)
            {
                // Gives the lambda its own copy for this iteration. If the lambda captured the
                // loop variable directly, older C# compilers, which share one foreach variable
                // across iterations, would bind every link to the last factory.
                IUseCaseFactory f = factory;
                var link = new LinkLabel { Text = f.Name, AutoSize = true };
                // A click takes the same path as a call to SelectUseCaseType from code.
                link.LinkClicked += (s, e) => SelectUseCaseType(f);
                list.Controls.Add(link);
            }
            Controls.Add(list);
        }

        public event UseCaseTypeSelectionEventHandler UseCaseTypeSelected;

        public IUseCase SelectedUseCase { get; private set; }

        public void SelectUseCaseType(IUseCaseFactory factory)
        {
            IUseCase useCase;
            // Only the first selection of a factory calls MakeUseCase. The result is stored before
            // the event is raised, so a handler that selects the same type again gets the same
            // instance.
            if (!madeUseCases.TryGetValue(factory, out useCase))
            {
                useCase = factory.MakeUseCase();
                madeUseCases[factory] = useCase;
            }
            SelectedUseCase = useCase;
            // Any selection marks the page valid, and nothing on this page sets it back.
            ValidationStatus = WizardStatusPanel.PageValidationStatus.Valid;
            if (UseCaseTypeSelected != null)
            {
                // Handlers run after SelectedUseCase and ValidationStatus are updated, so they can
                // read the page's new state.
                UseCaseTypeSelected(this, new UseCaseTypeSelectionEventArgs(factory, useCase));
            }
        }
    }

    /// <summary>A checkbox per technology page; ticking one turns its technology on and shows its page.</summary>
    public class StorageTechSelectionPage : WizardPage
    {
        public StorageTechSelectionPage(List<StorageTechPropertyPage> pages)
        {
            var list = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            list.Controls.Add(new Label { Text = Resources.TechSelection_Text, AutoSize = true });
            foreach (StorageTechPropertyPage page in pages)
            {
                StorageTechPropertyPage p = page;
                // The box starts from the page's OptionsEnabled but does not follow later changes
                // made to that property elsewhere.
                var box = new CheckBox { Text = p.Title, Checked = p.OptionsEnabled, AutoSize = true };
                box.CheckedChanged += (s, e) =>
                {
                    // Ticking the box turns the technology on and puts its page into Next/Back
                    // navigation. Unticking takes the page out of navigation but leaves it in the
                    // wizard's list. The status panel shows the change only on its next ShowPages
                    // call, which the wizard makes when a page is added, removed or activated.
                    p.OptionsEnabled = box.Checked;
                    p.VisibleInWizard = box.Checked;
                };
                list.Controls.Add(box);
            }
            Controls.Add(list);
        }
    }

    /// <summary>The workload's own settings in a property grid.</summary>
    public class UseCasePropertyPage : WizardPage
    {
        public UseCasePropertyPage(IUseCase useCase)
        {
            UseCase = useCase;
            // The grid edits the use case object directly, the same reference that UseCase
            // returns.
            Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = useCase });
        }

        public IUseCase UseCase { get; private set; }

        /// <summary>
        /// The constructor leaves this null; it is set from outside the page.
        /// </summary>
        public EfficiencyEngine EfficiencyEngine { get; set; }
    }

    public static class UseCasePageMapper
    {
        /// <summary>
        /// Every use case, whatever its type, gets the same generic property-grid page.
        /// </summary>
        public static UseCasePropertyPage CreateUseCasePropertyPageForUseCase(IUseCase useCase)
        {
            return new UseCasePropertyPage(useCase);
        }
    }
}
