/*
 * Serves as the base for workbench controls that redraw from an EfficiencyEngine. Setting the
 * engine subscribes to its PropertyChanged event and triggers a redraw. After that, a change to
 * the engine's "Results" property triggers another redraw through the virtual
 * ConsumeNewSiteHardware, which derived controls override to do the drawing.
 */
namespace GaldaLor.Synergy.EfficiencyPlugin.Interface.Workbench.Graphs
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using GaldaLor.Synergy.EfficiencyPlugin.Logic;

    /// <summary>User control that consumes the particular efficiency engine through it's <see cref="IConsumesEfficiencyEngine"/> interface.</summary>
    public class UserControlConsumingEfficiencyEngine : UserControl, IConsumesEfficiencyEngine
    {
        /// <summary>efficiencyEngine Engine associated with this control.</summary>
        private EfficiencyEngine engine;

        /// <summary>Gets or sets the efficiency engine associated with this control.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public EfficiencyEngine EfficiencyEngine
        {
            get
            {
                return this.engine;
            }

            set
            {
                if (this.engine != null && this.engine != value)
                {
                    this.engine.PropertyChanged -= this.Engine_PropertyChanged;
                }

                // Assigning null drops the reference, but the redraw below still runs, so derived
                // controls must cope with a null engine.
                if (value == null)
                {
                    this.engine = null;
                }
                else if (this.engine != value)
                {
                    // The handler is attached only when a different engine is assigned. Assigning
                    // the same engine again does not add a second subscription.
                    this.engine = value;
                    this.engine.PropertyChanged += this.Engine_PropertyChanged;
                }

                // The redraw runs on every assignment, including null or the same engine.
                this.ConsumeNewSiteHardware();
            }
        }

        /// <summary>The user control should override this method to consume each new combination of site and hardware.</summary>
        public virtual void ConsumeNewSiteHardware()
        {
        }

        /// <summary>Called when <see cref="Logic.EfficiencyEngine" />'s properties are changed.</summary>
        /// <param name="sender">The source in which the property has changed.</param>
        /// <param name="e"><see cref="PropertyChangedEventArgs" /> that contains the event data.</param>
        private void Engine_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to Results triggers a redraw; other engine property changes are
            // ignored.
            if (e.PropertyName == "Results")
            {
                this.ConsumeNewSiteHardware();
            }
        }
    }
}
