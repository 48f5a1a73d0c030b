/*
 * Carries the use case that a use-case edit wizard starts from, plus a flag that chooses between
 * editing an existing item and adding a new one. It does not derive from EventArgs. Both shorter
 * constructors leave the flag false, meaning add mode.
 */
namespace GaldaLor.Synergy.EfficiencyPlugin.Interface
{
    using GaldaLor.Synergy.EfficiencyPlugin.Logic;

    /// <summary>Contains the information necessary to start a 'Use Case' edit wizard.</summary>
    public class StartWizardEventArgs
    {
        /// <summary>Initializes a new instance of the StartWizardEventArgs class.</summary>
        public StartWizardEventArgs()
            : this(null)
        {
        }

        /// <summary>Initializes a new instance of the StartWizardEventArgs class.</summary>
        /// <param name="useCase">Use case where the wizard was started.</param>
        public StartWizardEventArgs(IUseCase useCase)
        {
            this.UseCase = useCase;
            // Without an explicit mode, the wizard adds a new item.
            this.EditWizardMode = false;
        }

        /// <summary>Initializes a new instance of the StartWizardEventArgs class.</summary>
        /// <param name="useCase">Use case where the wizard was started.</param>
        /// <param name="editWizardMode">True if referring to wizard class is clone mode.</param>
        public StartWizardEventArgs(IUseCase useCase, bool editWizardMode)
        {
            this.UseCase = useCase;
            // Passing true puts the wizard in edit mode for the given use case.
            this.EditWizardMode = editWizardMode;
        }

        /// <summary>Gets the use case where the wizard was started.</summary>
        public IUseCase UseCase { get; protected set; }

        /// <summary>Gets or sets a value indicating whether the referring form should allow editing of existing items or adding new items.
        /// True indicates that the item will be edited; false indicates that the item will be added.</summary>
        public bool EditWizardMode { get; set; }
    }
}
