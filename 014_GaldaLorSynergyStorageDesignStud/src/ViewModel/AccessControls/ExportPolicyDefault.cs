namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    using GaldaLor.Synergy.Core.ModelSupport;
    using GaldaLor.Synergy.Model.Things;

    /// <summary>
    /// This class is split out mostly because it needs a Alphabet Entry.   It acts like a vserver and ipspaces
    /// So it can be displayed in a role tree, but just doesn't fit the vserver mold.
    /// </summary>
    /// <remarks>
    /// This is a class that must be instantiated in the ViewModel library, because of aspect aggregation rules.
    /// See http://stackoverflow.com/questions/4660446/postsharp-null-aspect-interfaces-when-property-is-actually-autoinstantiated-aspe
    /// </remarks>
    public class ExportPolicyDefault
    {
        /// <summary>
        /// A rule with no ExportPolicy counts as part of the default policy.
        /// </summary>
        private static System.Predicate<ExportPolicyRule> isUsedByDefaultExportPolicy = (ExportPolicyRule r) => r.ExportPolicy == null;

        public ExportPolicyDefault(VServer vserver)
        {
            this.VServer = vserver;
            // Only the vserver's rules that pass the predicate above are exposed; vserver must not
            // be null.
            this.ExportPolicyRules = vserver.ExportPolicyRules.DeriveIndex(ExportPolicyDefault.isUsedByDefaultExportPolicy, this);
        }

        /// <summary>
        /// Static and fixed, so every instance shows the same name.
        /// </summary>
        public static string Name { get { return "default"; } }

        public INotifiableCollection<ExportPolicyRule> ExportPolicyRules
        { 
            get;
            private set;
        }

        public VServer VServer
        {
            get;
            private set;
        } 
    }
}
