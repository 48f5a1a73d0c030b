/*
 * Serves as the base window for a plugin's UI. The constructor builds the designer controls,
 * stores the owning plugin and hooks the load and close handlers. It then lets the plugin see the
 * new form and passes any saved data to an overridable hook. Load and close each log a metrics
 * event under the plugin id, and closing also clears the plugin's single-form reference. A clone
 * helper copies a data root node and asks the plugin to open another form on the copy.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using GaldaLor.Synergy.Metrics;

namespace com.galdalor.pelnevan.synergy.pluginAPI
{
    public partial class SynergyForm : Form
    {
        /// <summary>
        /// Null when the form is built through the parameterless constructor. Every plugin call
        /// below checks for that except cloneForm.
        /// </summary>
        protected SynergyPlugin myPlugin;
        Size myDefaultFloatingSize;
        private bool bShown;
        private bool bActive;

        /// <summary>
        /// Passes nulls, so no plugin is told of the form, no data is loaded, and load and close
        /// log nothing.
        /// </summary>
        public SynergyForm()
            : this(null, null)
        {
        }

        /// <summary>
        /// A form of the given plugin, filled from a copy of saved data when one is given.
        /// </summary>
        public SynergyForm(SynergyPlugin plugin, MyPortfolioDataRootNode data)
        {
            // The controls must exist before initializeForm and cloneFromData run, because
            // subclasses may use those hooks to fill them.
            this.InitializeComponent();
            this.myPlugin = plugin;
            this.Load += this.SynergyForm_Load;
            this.FormClosed += this.SynergyForm_FormClosed;
            this.initializeForm();
            if (data != null)
                this.cloneFromData(data);
        }

        /// <summary>
        /// Called from the base constructor, so an override runs before the derived class's
        /// constructor body.
        /// </summary>
        protected virtual void initializeForm()
        {
            if (this.myPlugin != null)
            {
                this.myPlugin.formCreated(this);
            }
        }

        /// <summary>
        /// Runs only when the constructor received data, after initializeForm. The base version
        /// ignores the data.
        /// </summary>
        protected virtual void cloneFromData(MyPortfolioDataRootNode data)
        {
            // do nothing
        }

        /***************************************************************************
        * cloneForm: clone the form with the given cloned data object 
        ***************************************************************************/
        protected void cloneForm(object objData)
        {
            // Requires an exact type match, so an instance of a subclass of
            // MyPortfolioDataRootNode is ignored. myPlugin must be set for the new form to be
            // opened.
            if (objData.GetType() == typeof(MyPortfolioDataRootNode))
            {
                MyPortfolioDataRootNode data = (MyPortfolioDataRootNode)objData;
                MyPortfolioNode clonedNode = MyPortfolioNodeFactory.Instance.cloneNode(data);
                MyPortfolioDataRootNode clonedData = (MyPortfolioDataRootNode)clonedNode;
                this.myPlugin.openNewForm(clonedData, " - cloned");
            }
        }

        private void mnuCloseTab_Click(object sender, EventArgs e)
        {
            // The form named frmCommandBar is only hidden, so it remains available to show again;
            // any other form is closed.
            if (this.Name.Equals("frmCommandBar"))
            {
                this.Hide();
            }
            else
            {
                this.Close();
            }
        }
        public Size DefaultFloatingSize
        {
            get
            {
                return this.myDefaultFloatingSize;
            }
            set
            {
                this.myDefaultFloatingSize = value;
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }

            set
            {
                base.Text = value;
            }
        }

        private void SynergyForm_FormClosed(object sender, FormClosedEventArgs e)
        {
                       
            if(this.myPlugin != null)
            {
                string strData = string.Empty;
            
                SynergyMetricsLog.Instance.Log(this.myPlugin.getPluginId(), SynergyMetricsEvent.FORM_CLOSED, SynergyMetricsEvent.EVENT_SEND_NOW, strData);
               
                // Releases the plugin's reference to this form once the form has closed.
                this.myPlugin.singleFormInstance = null;
            }
            
        }

        private void SynergyForm_Load(object sender, EventArgs e)
        {
            if (this.myPlugin != null)
            {                
                Version version = this.myPlugin.getPluginVersion();
                string strData = String.Empty;
                if (version != null)
                {
                    // The version string becomes the event data. It stays empty when the plugin
                    // reports no version.
                    strData = version.ToString();
                }
                SynergyMetricsLog.Instance.Log(this.myPlugin.getPluginId(), SynergyMetricsEvent.FORM_LOADED, SynergyMetricsEvent.EVENT_SEND_NOW, strData);
            }
        }
    }
}
