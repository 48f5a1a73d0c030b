/*
 * The wizard pages for snapshots, SnapMirror, SnapVault, clones and disk choice: checkboxes and
 * numbers bound to the use case's provisioning options, each page enabled by its technology's flag.
 */
namespace GaldaLor.Synergy.EfficiencyPlugin.Interface
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using GaldaLor.Synergy.EfficiencyPlugin.Interface.Properties;
    using GaldaLor.Synergy.EfficiencyPlugin.Logic;

    /// <summary>Adds labelled controls bound to option properties, in the order given.</summary>
    public abstract class BoundStorageTechPropertyPage : StorageTechPropertyPage
    {
        protected BoundStorageTechPropertyPage(IUseCase useCase)
            : base(useCase)
        {
        }

        /// <summary>
        /// labelPropertyPairs alternates a label and a property name of source, so its length must
        /// be even; an odd length makes the read at i + 1 throw IndexOutOfRangeException. With six
        /// items, as on the snapshot page, the loop runs for i = 0, 2 and 4 and adds three rows.
        /// </summary>
        protected void Build(object source, params object[] labelPropertyPairs)
        {
            // Layout is suspended while rows are added, so the page is laid out once, at
            // ResumeLayout.
            SuspendLayout();
            for (int i = 0; i < labelPropertyPairs.Length; i += 2)
            {
                string property = (string)labelPropertyPairs[i + 1];
                // The property's type decides the control: bool gives a CheckBox and any other
                // type gives a TextBox. A name that source lacks makes the lookup return null, and
                // reading PropertyType then throws.
                bool isFlag = TypeDescriptor.GetProperties(source)[property].PropertyType == typeof(bool);
                Control control = isFlag ? (Control)new CheckBox() : new TextBox();
                editStorageTechProperties.AddItem((string)labelPropertyPairs[i], control);
                // OnPropertyChanged writes the value back to source whenever the bound control
                // property changes, so no separate save step is needed.
                control.DataBindings.Add(isFlag ? "Checked" : "Text", source, property, false, DataSourceUpdateMode.OnPropertyChanged);
                if (!isFlag)
                {
                    // Only text boxes get this check: cancelling Validating keeps focus in the box
                    // while ValidateDecimal rejects it for the range 0 to 1000.
                    control.Validating += (s, e) => e.Cancel = !ValidateDecimal((Control)s, 0m, 1000m);
                }
            }
            // The inherited picture box is hidden on every page built this way.
            pictureBox1.Visible = false;
            ResumeLayout();
        }

        /// <summary>
        /// The base page's pending edits are cancelled first, then those of the editor holding the
        /// bound rows.
        /// </summary>
        public override void CancelCurrentEdit()
        {
            base.CancelCurrentEdit();
            editStorageTechProperties.CancelCurrentEdit();
        }

        /// <summary>
        /// Commits in the same order as CancelCurrentEdit: base page first, then the bound rows.
        /// </summary>
        public override void EndCurrentEdit()
        {
            base.EndCurrentEdit();
            editStorageTechProperties.EndCurrentEdit();
        }
    }

    public class SnapShotPropertyPage : BoundStorageTechPropertyPage
    {
        public SnapShotPropertyPage(IUseCase useCase)
            : base(useCase)
        {
            // Options comes from the base page; each pair is a resource label followed by the name
            // of the option property it edits.
            Build(Options, Resources.SnapShot_Label_Enabled, "GaldaLor_SnapshotsEnabled",
                Resources.SnapShot_Label_Daily, "GaldaLor_SnapshotRetentionCountForDailySnapshots",
                Resources.SnapShot_Label_Weekly, "GaldaLor_SnapshotRetentionCountForWeeklySnapshots");
        }

        /// <summary>
        /// Reads and writes the same flag that the page's first checkbox is bound to.
        /// </summary>
        public override bool OptionsEnabled
        {
            get { return Options.GaldaLor_SnapshotsEnabled; }
            set { Options.GaldaLor_SnapshotsEnabled = value; }
        }
    }

    public class SnapMirrorPropertyPage : BoundStorageTechPropertyPage
    {
        public SnapMirrorPropertyPage(IUseCase useCase)
            : base(useCase)
        {
            Build(Options, Resources.SnapMirror_Label_Kept, "OffsiteMirrorKept",
                Resources.SnapMirror_Label_MatchingPerformance, "OffsiteMirrorHasMatchingPerformance");
        }

        public override bool OptionsEnabled
        {
            get { return Options.OffsiteMirrorKept; }
            set { Options.OffsiteMirrorKept = value; }
        }
    }

    public class SnapVaultPropertyPage : BoundStorageTechPropertyPage
    {
        public SnapVaultPropertyPage(IUseCase useCase)
            : base(useCase)
        {
            Build(Options, Resources.SnapVault_Label_Enabled, "GaldaLor_SnapVaultEnabled",
                Resources.SnapVault_Label_Weekly, "GaldaLor_SnapVaultRetentionCountForWeeklySnapshots",
                Resources.SnapVault_Label_Monthly, "GaldaLor_SnapVaultRetentionCountForMonthlySnapshots",
                Resources.SnapVault_Label_Mirrored, "GaldaLor_SnapVaultMirrored",
                Resources.SnapVault_Label_FreeSpace, "GaldaLor_SnapVaultFreeSpace");
        }

        public override bool OptionsEnabled
        {
            get { return Options.GaldaLor_SnapVaultEnabled; }
            set { Options.GaldaLor_SnapVaultEnabled = value; }
        }
    }

    public class ClonesPropertyPage : BoundStorageTechPropertyPage
    {
        public ClonesPropertyPage(IUseCase useCase)
            : base(useCase)
        {
            Build(Options, Resources.Clone_Label_Enabled, "GaldaLor_ClonesEnabled",
                Resources.Clone_Label_Count, "GaldaLor_CloneCountForFullWorkoad");
        }

        public override bool OptionsEnabled
        {
            get { return Options.GaldaLor_ClonesEnabled; }
            set { Options.GaldaLor_ClonesEnabled = value; }
        }
    }

    /// <summary>Disk choice always applies: every workload lands on some disk.</summary>
    public class DiskChoicePropertyPage : BoundStorageTechPropertyPage
    {
        public DiskChoicePropertyPage(IUseCase useCase)
            : base(useCase)
        {
            // Binds to Options.DiskChoice rather than to Options, so both property names are
            // looked up on that object.
            Build(Options.DiskChoice, Resources.SATA_Label_GaldaLor, "GaldaLor_UseSata",
                Resources.SATA_Label_StatusQuo, "StatusQuo_UseSata");
        }

        public override bool OptionsEnabled
        {
            // Always true, and the setter ignores its value, so this page can never be switched
            // off.
            get { return true; }
            set { }
        }
    }
}
