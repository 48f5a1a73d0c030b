using System;
using System.Drawing;

namespace com.galdalor.pelnevan.synergy.pluginAPI
{
    /// <summary>
    /// Base of the old-style (pre-MEF) plug-ins: each one names itself, the form it opens and the
    /// command link that opens it, and reaches the framework that hosts it through its owner.
    /// A plug-in registers itself with SynergyPluginManager when it is created.
    /// </summary>
    public abstract class SynergyPlugin : ISynergyPlugin
    {
        /// <summary>
        /// The form open for this plug-in; SynergyForm clears it when the form closes.
        /// </summary>
        public SynergyForm singleFormInstance;

        protected SynergyPlugin()
        {
            SynergyPluginManager.getInstance().addPlugin(this);
        }

        /// <summary>
        /// The framework hosting this plug-in, null until the framework sets it.
        /// </summary>
        public ISynergyPluginOwner Owner { get; set; }

        public abstract string getPluginId();

        public abstract string getPluginName();

        /// <summary>
        /// The version of the assembly the plug-in is built in.
        /// </summary>
        public virtual Version getPluginVersion()
        {
            return this.GetType().Assembly.GetName().Version;
        }

        /// <summary>
        /// The SynergyForm type opened for this plug-in; it needs a (SynergyPlugin, MyPortfolioDataRootNode) constructor.
        /// </summary>
        public abstract Type getFormType();

        public abstract Bitmap getCommandLinkBitmap();

        public abstract SynergyPluginCategory getCommandLinkCategory();

        public abstract Bitmap getMenuItemBitmap();

        public abstract string getPluginWebsite();

        public virtual bool isPluginVisible()
        {
            return true;
        }

        /// <summary>
        /// MODELER unless the owner says otherwise.
        /// </summary>
        public ISynergyPluginOwner.FrameworkContext getFrameworkContext()
        {
            ISynergyPluginOwner.FrameworkContext context = ISynergyPluginOwner.FrameworkContext.MODELER;
            if (this.Owner != null)
                context = this.Owner.getFrameworkContext();
            return context;
        }

        public bool isFrameworkInDevelopmentMode()
        {
            return (this.Owner != null) && this.Owner.isFrameworkInDevelopmentMode();
        }

        /// <summary>
        /// Hands the data to the owner, which files it in MyPortfolio.
        /// </summary>
        public void copyDataToMyPortfolio(MyPortfolioDataRootNode data)
        {
            if (this.Owner != null)
                this.Owner.copyDataToMyPortfolio(data);
        }

        /// <summary>
        /// Called by every SynergyForm of this plug-in once it is set up.
        /// </summary>
        public virtual void formCreated(SynergyForm form)
        {
            this.singleFormInstance = form;
        }

        /// <summary>
        /// Opens another form of this plug-in filled from the given data, its title the plug-in
        /// name plus the suffix.
        /// </summary>
        public SynergyForm openNewForm(MyPortfolioDataRootNode data, string strTitleSuffix)
        {
            SynergyForm form = (SynergyForm)Activator.CreateInstance(this.getFormType(), this, data);
            form.Text = this.getPluginName() + strTitleSuffix;
            form.Show();
            return form;
        }
    }
}
