/*
 * Backs the form used both to create a project and to edit the shown one. It copies a project's
 * fields into editable properties, records every field whose value differs from the saved one, and
 * on Save/Apply builds a fresh Project that is either added to the list or applied onto the
 * existing view model. Each setter compares its new value with the saved value and writes the
 * difference into ChangedFields on the shared ProjectsListViewModel, keyed by this instance, which
 * drives the Apply/Revert buttons. The form is loaded through OpenProjectDetails, called from the
 * constructor and again whenever the mediator broadcasts ShowProjectDetail, a broadcast that
 * closing the form can itself send. Contacts are edited in place on the project's own collection,
 * so a snapshot of saved contact GUIDs plus a list of contacts to restore lets Cancel undo those
 * edits.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.Common.Model;
using GaldaLor.Synergy.Common.Utility;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.MyPortfolio.Interface.Properties;
using GaldaLor.Synergy.MyPortfolio.Interface.Utility;
using GaldaLor.Synergy.MyPortfolio.Interface.View;
using GaldaLor.Synergy.MyPortfolio.Interface.ViewModel;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.Plugin;
using GaldaLor.Synergy.Resources;
using GaldaLor.Synergy.Metrics;


namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    /// <summary>
    /// One instance serves one form and acts as its own key in projectsListViewModel.ChangedFields,
    /// where each setter records the fields whose value differs from the saved project.
    /// </summary>
    [AutoNotifyPropertyChanged]
    public class AddProjectViewModel : BaseViewModel, IHaveOnPropertyChangedMethod
    {        
        /// <summary>
        /// Handed to every ProjectViewModel this class creates, on add, on edit and after an
        /// upload.
        /// </summary>
        private readonly ICollectPlugins pluginCollector;

        /// <summary>
        /// Project being edited; null while adding a new project or when no project is shown.
        /// OpenProjectDetails replaces it, and every setter reads its saved values from it for
        /// comparison.
        /// </summary>
        private ProjectViewModel projectViewModel;
        /// <summary>
        /// Shared list owner: holds ChangedFields, the project repository, the selection and
        /// PersistAll, all of which this class reads and writes.
        /// </summary>
        private ProjectsListViewModel projectsListViewModel;

        /// <summary>
        /// Wrappers around the customer's billing and shipping Address objects; BindAddresses hands
        /// their Address values to the saved project.
        /// </summary>
        private AddressViewModel billingAddress;
        private AddressViewModel shippingAddress;

        // 1. Project Details
        private string name;
        private string businessName;
        private string businessURL;
        private string businessIndustry;
        private string stockTickerSymbol;
        private string opportunityID;
        private string salesOrderNumber;
        private DateTime? targetImplementationDate;        
        private DateTime? targetGoLiveDate;
        private string psaProjectNumber;
        private string notes;

        /// <summary>
        /// Root folder holding one attachments subfolder per project, named after the project; used
        /// by RenameAttachmentDirectory and passed to ProjectViewModel.Update.
        /// </summary>
        private string myPortfolioAttachmentsFolderPath;

        /// <summary>
        /// Contacts that Cancel puts back: DeleteContact adds each deleted contact here, and
        /// AssignValuesFromProject empties it when the form reloads.
        /// </summary>
        internal Collection<Contact> ListOfContactsToBeReverted { get; set; }
        /// <summary>
        /// GUIDs of the contacts as last loaded or saved; Cancel removes any contact whose GUID is
        /// not here, and OpenAddContactDialog compares counts against it.
        /// </summary>
        private Collection<string> lastSavedContactGUIDs;
        private bool isSelectedTab;
        /// <summary>
        /// Published details shown for the current project, filled by UpdateProjectDetails; empty
        /// strings in add mode.
        /// </summary>
        public string PublisherName { get; set; }
        public string PublishedDate { get; set; }
        public string PublishedVersion { get; set; }

        #region Constructor

        /// <summary>
        /// Order matters: the commands and the ShowProjectDetail handler exist before the first
        /// OpenProjectDetails call loads the form.
        /// </summary>
        public AddProjectViewModel(ProjectViewModel projectViewModel, ICollectPlugins pluginCollector, ProjectsListViewModel projectsListViewModel, bool isModal, string myPortfolioAttachmentsPath)
        {
            this.projectViewModel = projectViewModel;
            this.pluginCollector = pluginCollector;
            this.projectsListViewModel = projectsListViewModel;
            this.myPortfolioAttachmentsFolderPath = myPortfolioAttachmentsPath;
            ListOfContactsToBeReverted = new Collection<Contact>();
            AttachCommands();

            Mediator.Instance.Register(x => OpenProjectDetails(x), ViewModelMessages.ShowProjectDetail);
            // isModal arrives boxed as a bool, so OpenProjectDetails takes its
            // non-ProjectViewModel branch: projectViewModel is set to null and IsAddProject takes
            // the value of isModal.
            OpenProjectDetails(isModal);
            // Raised when the selected project's size changes, so the ProjectSize text is re-read.
            Mediator.Instance.Register(x => RefreshProjectSize(), ViewModelMessages.ProjectSizeUpdated);                
        }

        #endregion Constructor

        #region Private Methods

        /// <summary>
        /// Loads field values first, then sets mode-dependent button text and visibility;
        /// ShowHideControls reads IsAddProject, which OpenProjectDetails sets before calling this.
        /// </summary>
        private void CheckModeAssignValuesAndShowControls()
        {
            AssignValuesFromProject();
            ShowHideControls();
        }

        /// <summary>
        /// Copies the saved project into the editable properties; with projectViewModel null each
        /// text field gets an empty string and each date null.
        /// </summary>
        private void AssignValuesFromProject()
        {
            // Replaces the whole shared map, dropping entries of any instance, so the setters
            // below, which compare each loaded value with the identical saved one, all land in
            // MarkProjectAsUnChanged and leave nothing recorded.
            projectsListViewModel.ChangedFields = new Dictionary<AddProjectViewModel, Dictionary<string, string>>();
            this.GUID = this.projectViewModel == null ? string.Empty : this.projectViewModel.GUID;
            this.Name = this.projectViewModel == null ? string.Empty : this.projectViewModel.Name;
            this.BusinessName = this.projectViewModel == null ? string.Empty : this.projectViewModel.BusinessName;
            this.BusinessURL = this.projectViewModel == null ? string.Empty : this.projectViewModel.Project.Customer.BusinessURL;
            this.BusinessIndustry = this.projectViewModel == null ? string.Empty : this.projectViewModel.Project.Customer.BusinessIndustry;
            this.StockTickerSymbol = this.projectViewModel == null ? string.Empty : this.projectViewModel.Project.Customer.StockTickerSymbol;
            this.OpportunityID = this.projectViewModel == null ? string.Empty : this.projectViewModel.Project.OpportunityID;
            this.SalesOrderNumber = this.projectViewModel == null ? string.Empty : this.projectViewModel.Project.SalesOrderNumber;
            this.TargetImplementationDate = this.projectViewModel == null ? (DateTime?)null : this.projectViewModel.Project.ImplementationDate;
            this.TargetGoLiveDate = this.projectViewModel == null ? (DateTime?)null : this.projectViewModel.Project.GoLiveDate;
            this.PSAProjectNumber = this.projectViewModel == null ? string.Empty : this.projectViewModel.Project.PSAProjectNumber;

            UpdateProjectDetails();

            // The setting is read as text with default "true"; bool.Parse accepts only the words
            // true or false, ignoring case, and throws on anything else.
            var showCustomer = bool.Parse(SynergySettings.Instance.GetValue("Interface", "showCustomer", "true"));
            
            // Billing address
            var billingAddress = this.projectViewModel != null ? this.projectViewModel.Project.Customer.Addresses.Where(address => address.Type == Address.AddressType.Billing).FirstOrDefault() : null;
            // Takes the first billing address of the customer, if any; a missing one becomes a new
            // empty Address of Billing type, so BillingAdress is never null after loading. The
            // stored address is wrapped through Clone() rather than directly.
            this.BillingAdress = billingAddress != null ? new AddressViewModel(billingAddress.Clone()) : new AddressViewModel(new Address() { Type = Address.AddressType.Billing });
            
            // Shipping address
            var shippingAddress = this.projectViewModel != null ? this.projectViewModel.Project.Customer.Addresses.Where(address => address.Type == Address.AddressType.Shipping).FirstOrDefault() : null;
            // Same rule for the shipping address; the BillingAdress and ShippingAdress setters
            // also link each wrapper back to this instance.
            this.ShippingAdress = shippingAddress != null ? new AddressViewModel(shippingAddress.Clone()) : new AddressViewModel(new Address() { Type = Address.AddressType.Shipping });
            
            // Contacts
            this.ListOfContactsToBeReverted.Clear();
            // The customer's own Contacts collection is used, not a new one, so adding or deleting
            // contacts changes the project at once; the GUID snapshot and
            // ListOfContactsToBeReverted are what let Cancel undo that.
            this.Contacts = this.projectViewModel == null ? new ObservableCollection<Contact>() : this.projectViewModel.Project.Customer.Contacts;
            this.lastSavedContactGUIDs = new Collection<string>();
            // Snapshot is built from a ToList copy, so later changes to Contacts do not alter the
            // saved GUID set.
            this.Contacts.ToList().ForEach(contact => this.lastSavedContactGUIDs.Add(contact.GUID));

            this.ShowContactsVisiblity = showCustomer ? Visibility.Visible : Visibility.Collapsed;
            
            // Notes
            this.Notes = this.projectViewModel == null ? string.Empty : this.projectViewModel.Project.Notes;

            // ProjectSize and CreatedDate are computed from the list's selection and have no
            // setter, so they are raised by hand.
            OnPropertyChanged("ProjectSize");
            OnPropertyChanged("CreatedDate");
        }

        /// <summary>
        /// Refreshes the three published fields from projectViewModel; they are plain
        /// auto-properties, so no change tracking applies to them.
        /// </summary>
        public void UpdateProjectDetails()
        {
            this.PublisherName = this.projectViewModel == null ? string.Empty : this.projectViewModel.Project.PublisherName;
            this.PublishedVersion = this.projectViewModel == null ? string.Empty : this.projectViewModel.Project.Version;
            this.PublishedDate = this.projectViewModel == null ? string.Empty : this.projectViewModel.Project.PublishedDate;
        }

        /// <summary>
        /// After an upload, rebuilds the uploaded project's view model from its own Project, saves
        /// every project, then re-reads the published fields of the project shown here.
        /// </summary>
        public void UpdateProjectDetails(UploadProjectProcessViewModel uploadProjectProcessViewModel)
        {
            uploadProjectProcessViewModel.PViewModel.Update(new ProjectViewModel(uploadProjectProcessViewModel.PViewModel.Project, pluginCollector, this.projectsListViewModel), this.myPortfolioAttachmentsFolderPath);
            this.projectsListViewModel.PersistAll();
            this.UpdateProjectDetails();
        }
        
        /// <summary>
        /// Handler for the ProjectSizeUpdated message registered in the constructor.
        /// </summary>
        private void RefreshProjectSize()
        {
            this.OnPropertyChanged("ProjectSize");
        }

        /// <summary>
        /// Add mode shows Save/Cancel, selects the tab and shows the buttons at once; edit mode
        /// shows Apply/Revert and collapses them until MarkProjectAsChanged makes them visible.
        /// </summary>
        private void ShowHideControls()
        {
            if (IsAddProject)
            {
                this.AddEditButtonText = "Save";
                this.CancelRevertButtonText = "Cancel";
                this.IsSelectedTab = true;
                this.IsApplyRevertButtonVisible = Visibility.Visible;
            }
            else
            {
                this.AddEditButtonText = "Apply";
                this.CancelRevertButtonText = "Revert";
                this.IsApplyRevertButtonVisible = Visibility.Collapsed;                
            }

            // The form is always editable here; IsReadOnly is derived from IsEnabled and so needs
            // its own notification.
            this.IsEnabled = true;                        
            OnPropertyChanged("IsReadOnly");
            this.DeleteColumnWidth = "Auto";
            // Only contractors and employees see the controls bound to IsEmployeeOrContractor.
            bool isEmplOrCont = SynergyUserCredentials.Instance.UserInfo.Type == User.UserType.Contractor || SynergyUserCredentials.Instance.UserInfo.Type == User.UserType.Employee ;
            this.IsEmployeeOrContractor = isEmplOrCont ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Reaches through the main window's content to the project name text box; it expects the
        /// main window to show a MyPortfolioView with its AddProjectView.
        /// </summary>
        private void FousProjectNameTextBox()
        {
            MyPortfolioView _myPortfolioView = (Application.Current.MainWindow.Content as MyPortfolioView);
            AddProjectView _addProjectView = _myPortfolioView.AddProjectView;
            FocusManager.SetFocusedElement(Application.Current.MainWindow, _addProjectView.txtProjectName);
        }

        /// <summary>
        /// Wires the five form commands; called from the constructor before anything can invoke
        /// them.
        /// </summary>
        private void AttachCommands()
        {
            this.AddEditButtonCommand = new ComposableCommand(AddEditButtonPressed);
            this.CancelButtonCommand = new ComposableCommand(CancelButtonPressed);
            this.OpenAddContactDialogCommand = new ComposableCommand(OpenAddContactDialog);
            this.DeleteContactCommand = new ComposableCommand(DeleteContact);
            this.DoubleClickRowCommand = new ComposableCommand(DoubleClickContactRow);
        }

        #endregion Private Methods

        
        #region Properties

        /// <summary>
        /// Error is always null, so IsValid is always true.
        /// </summary>
        public override bool IsValid
        {
            get { return string.IsNullOrEmpty(Error); }
        }

        public override string Error
        {
            get { return null; }
        }

        /// <summary>
        /// No field reports an error message.
        /// </summary>
        public override string this[string propertyName]
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Name and BusinessName also raise Error and IsValid through CanAddProject before change
        /// tracking runs.
        /// </summary>
        public string Name
        {
            get { return this.name; }
            set
            {
                this.name = value;
                CanAddProject();
                ShowApplyRevertButton("Name", this.name, this.projectViewModel != null ? this.projectViewModel.Name : string.Empty);
            }
        }

        public string BusinessName
        {
            get { return this.businessName; }
            set
            {
                this.businessName = value;
                CanAddProject();
                ShowApplyRevertButton("BusinessName", this.businessName, this.projectViewModel != null ? this.projectViewModel.BusinessName : string.Empty);
            }
        }

        /// <summary>
        /// Reads from the list's selected project, not from projectViewModel. Example: a
        /// SelectedProjectSize of "12 MB" gives "Project Size: 12 MB"; no selection or an empty
        /// size gives an empty string.
        /// </summary>
        public string ProjectSize
        {
            get
            {
                if (projectsListViewModel.SelectedProjectView == null)
                {
                    return string.Empty;
                }
                if (projectsListViewModel.SelectedProjectSize.Length <= 0)
                {
                    return string.Empty;
                }
                return string.Format("{0}: {1}", "Project Size", projectsListViewModel.SelectedProjectSize);
            }
        }

        public string BusinessURL
        {
            get { return this.businessURL; }
            set
            {
                this.businessURL = value;
                ShowApplyRevertButton("BusinessURL", this.businessURL, this.projectViewModel != null ? this.projectViewModel.Project.Customer.BusinessURL : string.Empty);
            }
        }

        public string BusinessIndustry
        {
            get { return this.businessIndustry; }
            set
            {
                this.businessIndustry = value;
                ShowApplyRevertButton("BusinessIndustry", this.businessIndustry, this.projectViewModel != null ? this.projectViewModel.Project.Customer.BusinessIndustry : string.Empty);
            }
        }

        /// <summary>
        /// Tracked under the key StockStickerSymbol, which is the name MarkProjectAsUnChanged must
        /// receive to clear this field's entry.
        /// </summary>
        public string StockTickerSymbol
        {
            get { return this.stockTickerSymbol; }
            set
            {
                this.stockTickerSymbol = value;
                ShowApplyRevertButton("StockStickerSymbol", this.stockTickerSymbol, this.projectViewModel != null ? this.projectViewModel.Project.Customer.StockTickerSymbol : string.Empty);
            }
        }

        public string OpportunityID
        {
            get { return this.opportunityID; }
            set
            {
                this.opportunityID = value;
                ShowApplyRevertButton("OpportunityID", this.opportunityID, this.projectViewModel != null ? this.projectViewModel.Project.OpportunityID : string.Empty);
            }
        }

        public string SalesOrderNumber
        {
            get { return this.salesOrderNumber; }
            set
            {
                this.salesOrderNumber = value;
                ShowApplyRevertButton("SalesOrderNumber", this.salesOrderNumber, this.projectViewModel != null ? this.projectViewModel.Project.SalesOrderNumber : string.Empty);
            }
        }

        /// <summary>
        /// Dates are compared as MM/dd/yyyy text on both sides, so two values on the same day with
        /// different times count as unchanged, and a null date formats as an empty string, matching
        /// a saved date that has no value.
        /// </summary>
        public DateTime? TargetImplementationDate
        {
            get { return this.targetImplementationDate; }
            set
            {
                this.targetImplementationDate = value;
                string savedDate = string.Empty;
                if (this.projectViewModel != null)
                {
                    savedDate = this.projectViewModel.Project.ImplementationDate.HasValue ? string.Format("{0:MM/dd/yyyy}", this.projectViewModel.Project.ImplementationDate) : string.Empty;
                }
                ShowApplyRevertButton("ImplementationDate", string.Format("{0:MM/dd/yyyy}", this.targetImplementationDate), savedDate);
            }
        }

        public DateTime? TargetGoLiveDate
        {
            get { return this.targetGoLiveDate; }
            set
            {
                this.targetGoLiveDate = value;
                string savedDate = string.Empty;
                if (this.projectViewModel != null)
                {
                    savedDate = this.projectViewModel.Project.GoLiveDate.HasValue ? string.Format("{0:MM/dd/yyyy}", this.projectViewModel.Project.GoLiveDate) : string.Empty;
                }
                ShowApplyRevertButton("GoLiveDate", string.Format("{0:MM/dd/yyyy}", this.targetGoLiveDate), savedDate);
            }
        }

        public string PSAProjectNumber
        {
            get { return this.psaProjectNumber; }
            set
            {
                this.psaProjectNumber = value;
                ShowApplyRevertButton("PSAProjectNumber", this.psaProjectNumber, this.projectViewModel != null ? this.projectViewModel.Project.PSAProjectNumber : string.Empty);
            }
        }

        /// <summary>
        /// Each wrapper assigned here is set editable and linked back to this form; only the
        /// billing wrapper hides its address checkbox.
        /// </summary>
        public AddressViewModel BillingAdress
        {
            get { return this.billingAddress; }
            set
            {
                this.billingAddress = value;
                this.billingAddress.AddressCheckBoxVisibility = Visibility.Collapsed;
                this.billingAddress.IsEditable = true;
                this.billingAddress.AddProjectViewModel = this;
            }
        }

        /// <summary>
        /// The shipping wrapper keeps its checkbox visible.
        /// </summary>
        public AddressViewModel ShippingAdress
        {
            get { return this.shippingAddress; }
            set
            {
                this.shippingAddress = value;
                this.shippingAddress.AddressCheckBoxVisibility = Visibility.Visible;
                this.shippingAddress.IsEditable = true;
                this.shippingAddress.AddProjectViewModel = this;
            }
        }

        public string Notes
        {
            get { return this.notes; }
            set
            {
                this.notes = value;
                ShowApplyRevertButton("Notes", this.notes, this.projectViewModel != null ? this.projectViewModel.Project.Notes : string.Empty);
            }
        }

        /// <summary>
        /// Like ProjectSize, comes from the list's selected project view, which may differ from
        /// projectViewModel.
        /// </summary>
        public string CreatedDate
        {
            get
            {
                if (projectsListViewModel.SelectedProjectView == null)
                {
                    return string.Empty;
                }
                return projectsListViewModel.SelectedProjectView.CreatedDate;
            }
        }

        public string AddEditButtonText { get; set; }

        public string CancelRevertButtonText { get; set; }

        /// <summary>
        /// Visible when a project is loaded or add mode is on, otherwise Hidden; set at the end of
        /// OpenProjectDetails.
        /// </summary>
        public Visibility IsProjectViewVisible { get; private set; }

        public bool IsEnabled { get; set; }

        public bool IsAddProject { get; private set; }

        public bool IsReadOnly
        {
            get { return !IsEnabled; }
        }

        public bool IsSelectedTab
        {
            get { return this.isSelectedTab; }
            set { this.isSelectedTab = value; }
        }

        public string DeleteColumnWidth { get; set; }

        public Visibility AddContactButtonVisiblity { get; set; }

        private Visibility isApplyRevertButtonVisible;

        /// <summary>
        /// Raises its notification on every set, including the sets from MarkProjectAsChanged and
        /// MarkProjectAsUnChanged while fields are edited.
        /// </summary>
        public Visibility IsApplyRevertButtonVisible
        {
            get { return isApplyRevertButtonVisible; }
            set { isApplyRevertButtonVisible = value; OnPropertyChanged("IsApplyRevertButtonVisible"); }
        }

        public Visibility IsEmployeeOrContractor { get; set; }

        public Visibility ShowContactsVisiblity { get; set; }

        /// <summary>
        /// In edit mode the same collection object as the project's Customer.Contacts;
        /// BindCustomerDetails passes this object on to the new Project.
        /// </summary>
        public ObservableCollection<Contact> Contacts { get; set; }

        public Contact SelectedContact { get; set; }

        /// <summary>
        /// GUID of the loaded project, or empty in add mode; AddEditButtonPressed copies it into
        /// the new Project in edit mode so the matching view model can be found.
        /// </summary>
        public string GUID { get; set; }

        /// <summary>
        /// Set by the hosting dialog when the form is shown in one; CloseAddProjectDialogBox uses
        /// it, or falls back to a ShowProjectDetail broadcast when it is null.
        /// </summary>
        public ComposableCommand CloseDialogBox { get; set; }

        public ComposableCommand AddEditButtonCommand { get; private set; }

        public ComposableCommand CancelButtonCommand { get; private set; }

        public ComposableCommand OpenAddContactDialogCommand { get; private set; }

        public ComposableCommand DeleteContactCommand { get; private set; }

        public ComposableCommand DoubleClickRowCommand { get; private set; }

        internal ProjectViewModel ProjectViewModel
        {
            get { return this.projectViewModel; }
        }
        
        /// <summary>
        /// Handler for ShowProjectDetail and for the constructor's first call. A ProjectViewModel
        /// switches to edit mode on that project and links it back here; a bool clears the project
        /// and sets add mode from it; null keeps the current project and leaves add mode off, so
        /// the same project is reloaded.
        /// </summary>
        private void OpenProjectDetails(object param)                                                
        {                        
            this.IsAddProject = false;
            
            if (param != null)
            {
                if (param is ProjectViewModel)
                {
                    this.projectViewModel = (ProjectViewModel) param;
                    this.projectViewModel.AddProjectViewModel = this;
                }
                else
                {                    
                    this.projectViewModel = null;
                    this.IsAddProject = (bool) param;
                }
            }
            
            CheckModeAssignValuesAndShowControls();            
            // Hidden rather than Collapsed keeps the form's layout space when nothing is loaded.
            this.IsProjectViewVisible = (this.projectViewModel != null || this.IsAddProject) ? Visibility.Visible : Visibility.Hidden;
            // Every field of the form may have changed; the unwoven aspect raises nothing for them.
            OnPropertyChanged(string.Empty);
        }
        
        /// <summary>
        /// Only re-raises the validation properties; both are constant, so bound controls simply
        /// re-read them.
        /// </summary>
        private void CanAddProject()
        {
            OnPropertyChanged("Error");
            OnPropertyChanged("IsValid");
        }

        /// <summary>
        /// first is the current value as text, second the saved one. A null current value changes
        /// nothing; a null saved value counts as empty. Example: saved Notes null and current ""
        /// compare equal and clear the entry, while current "abc" records Notes = "abc".
        /// string.Equals here is ordinal, so a change of letter case counts as a change.
        /// </summary>
        private void ShowApplyRevertButton(string propertyName, string first, string second)
        {
            if (first != null)
            {
                if (string.IsNullOrEmpty(second))
                {
                    second = string.Empty;
                }

                if (!first.Equals(second))
                {
                    MarkProjectAsChanged(propertyName, first);
                }
                else
                {
                    MarkProjectAsUnChanged(propertyName);
                }
            }
        }

        /// <summary>
        /// Shows the Apply/Revert buttons and inserts or overwrites propertyName with its current
        /// value in this instance's entry, creating the entry on first use.
        /// </summary>
        public void MarkProjectAsChanged(string propertyName, string propertyValue)
        {
            this.IsApplyRevertButtonVisible = Visibility.Visible;
            
            if (!projectsListViewModel.ChangedFields.ContainsKey(this))
            {
                projectsListViewModel.ChangedFields.Add(this, new Dictionary<string, string>());
            }
            Dictionary<string, string> dict = projectsListViewModel.ChangedFields[this];
            if( !(dict.ContainsKey(propertyName)) )
            {
                dict.Add(propertyName, propertyValue);
            }
            else
            {
                dict[propertyName] = propertyValue;
            }                        
        }

        /// <summary>
        /// Removes one field from this instance's entry; callers pass string.Empty only to
        /// recompute the buttons.
        /// </summary>
        public void MarkProjectAsUnChanged(string propertyName)
        {
            if (projectsListViewModel.ChangedFields.ContainsKey(this))
            {
                Dictionary<string, string> dict = projectsListViewModel.ChangedFields[this];
                if (dict.ContainsKey(propertyName))
                {                    
                    dict.Remove(propertyName);
                }
            }
            // Visibility follows only the first entry in ChangedFields: Visible when that entry
            // holds at least one field, Hidden when the map or that entry is empty. An emptied
            // entry stays in the map as a key.
            this.IsApplyRevertButtonVisible = (projectsListViewModel.ChangedFields.Count > 0 && projectsListViewModel.ChangedFields.ElementAt(0).Value.Count > 0 ) ? Visibility.Visible : Visibility.Hidden;                                    
        }
        
        /// <summary>
        /// isSelected must turn into "True" or "False" through ToString, or bool.Parse throws.
        /// Builds a fresh Project from the form, hands it to the add or edit path, then logs a
        /// metric when the opportunity ID counts as new.
        /// </summary>
        public void AddEditButtonPressed(object isSelected)
        {
            // An empty name becomes Untitled_ plus a number from 1 to 99, since Random.Next
            // excludes its upper bound; such names can repeat and then fail CheckProjectNameExist.
            Project project = new Project
            {
                Name = string.IsNullOrEmpty(this.Name) ? string.Format("Untitled_{0}", new Random().Next(1, 100)) : this.Name,
                CustomerName = this.BusinessName,
                Customer = BindCustomerDetails(),
                OpportunityID = this.OpportunityID,
                SalesOrderNumber = this.SalesOrderNumber,
                ImplementationDate = this.TargetImplementationDate,
                GoLiveDate = this.TargetGoLiveDate,
                PSAProjectNumber = this.PSAProjectNumber,
                Notes = this.Notes
            };

            bool projectGUIDExist = false;
            bool isProjectSelected = bool.Parse(isSelected.ToString());

            if (this.IsAddProject)
            {
                // In add mode any non-empty opportunity ID triggers the metric, even if the add is
                // then refused for a duplicate name.
                projectGUIDExist = !string.IsNullOrEmpty(project.OpportunityID);
                project.CreateDate = DateTime.Now;
                AddButtonPressed(project, isProjectSelected);
            }
            else
            {
                project.GUID = this.GUID;
                // In edit mode the metric fires only when the stored project with this GUID had a
                // different opportunity ID, compared ignoring case, and the new one is non-empty.
                // SingleOrDefault throws if two stored projects share the GUID.
                projectGUIDExist = projectsListViewModel.ProjectsRepository.Projects.Where(p => p.GUID == this.GUID && !string.IsNullOrEmpty(project.OpportunityID) && !string.Equals(p.OpportunityID, project.OpportunityID, StringComparison.CurrentCultureIgnoreCase)).SingleOrDefault() == null ? false : true;
                EditButtonPressed(project, isProjectSelected);
            }

            if (projectGUIDExist)
            {
                SynergyMetricsLog.Instance.Log("com.galdalor.pelnevan.synergy.SynergyApp", 601, 0, project.GUID + "_" + project.OpportunityID);                
            }
        }

        /// <summary>
        /// Contacts is the form's collection object itself, and Addresses always holds exactly two
        /// entries, billing first then shipping, from BindAddresses.
        /// </summary>
        private Customer BindCustomerDetails()
        {
            Customer customer = new Customer()
            {
                BusinessURL = this.BusinessURL,
                BusinessIndustry = this.BusinessIndustry,
                StockTickerSymbol = this.StockTickerSymbol,
                Addresses = BindAddresses(),
                Contacts = this.Contacts
            };
            return customer;
        }

        private ObservableCollection<Address> BindAddresses()
        {
            ObservableCollection<Address> addresses = new ObservableCollection<Address>() {
                this.BillingAdress.Address, this.ShippingAdress.Address };
            return addresses;
        }
                
        /// <summary>
        /// Runs only when no other project has the same name. The new view model goes into the list
        /// and the project into the repository, becomes the selection, and the dialog is closed
        /// before ProjectCountChanged is broadcast.
        /// </summary>
        private void AddButtonPressed(Project project, bool isSelected)
        {
            if (!CheckProjectNameExist(project))
            {
                MarkProjectAsUnChanged(string.Empty);
                // Tracked edits of every form are dropped from the shared map before the new
                // project is added.
                projectsListViewModel.ChangedFields.Clear();
                ProjectViewModel pViewModel = new ProjectViewModel(project, pluginCollector, this.projectsListViewModel);
                pViewModel.IsSelected = isSelected;
                pViewModel.IsExpanded = isSelected;
                projectsListViewModel.AddProjectViewModel(pViewModel);
                projectsListViewModel.ProjectsRepository.Add(project);
                projectsListViewModel.SelectedProjectView = pViewModel;
                // CreatedDate now reads from the new selection.
                OnPropertyChanged("CreatedDate");

                SynergyMetricsLog.Instance.Log("com.galdalor.pelnevan.synergy.SynergyApp", 201, 0, project.GUID);

                CloseAddProjectDialogBox();
                Mediator.Instance.NotifyColleagues(ViewModelMessages.ProjectCountChanged, null);
            }
        }

        /// <summary>
        /// Finds the existing view model by GUID, moves the attachment folder, then applies the new
        /// project onto it and saves all projects.
        /// </summary>
        private void EditButtonPressed(Project project, bool isSelected)
        {
            if (!CheckProjectNameExist(project))
            {
                ProjectViewModel pViewModel = projectsListViewModel.Projects.Where(p => p.GUID == project.GUID).FirstOrDefault();
                // The folder is renamed before Update, while pViewModel.Name still holds the old
                // name. If the move fails, such as a target that already exists, the error is
                // shown and nothing is saved, so the tracked edits stay in place.
                try
                {
                    RenameAttachmentDirectory(pViewModel.Name, project.Name);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Rename Project", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                MarkProjectAsUnChanged(string.Empty);
                projectsListViewModel.ChangedFields.Clear();

                pViewModel.Update(new ProjectViewModel(project, pluginCollector, this.projectsListViewModel), this.myPortfolioAttachmentsFolderPath);                
                pViewModel.IsSelected = isSelected;
                // The saved contact snapshot is retaken so a later Cancel keeps the contacts just
                // saved.
                this.lastSavedContactGUIDs.Clear();
                this.Contacts.ToList().ForEach(contact => this.lastSavedContactGUIDs.Add(contact.GUID));
                projectsListViewModel.PersistAll();
                CloseAddProjectDialogBox();
            }
        }

        /// <summary>
        /// Contacts are undone in two passes over copies of the lists, since both passes change
        /// Contacts inside the loop. Example: saved A, B; the user adds C and deletes A, so
        /// Contacts is B, C and the revert list holds A. Pass one removes C, pass two finds no A
        /// and appends it, giving B, A.
        /// </summary>
        public void CancelButtonPressed()
        {
            // Clearing first makes the final MarkProjectAsUnChanged hide the Apply/Revert buttons.
            projectsListViewModel.ChangedFields.Clear();
            //Remove New Contact added
            this.Contacts.ToList().ForEach(contact =>
                {
                    if (!this.lastSavedContactGUIDs.Contains(contact.GUID))
                    {
                        this.Contacts.Remove(contact);
                    }
                });

            //Revert modified/deleted contact
            ListOfContactsToBeReverted.ToList().ForEach(ct =>
                {
                    Contact contact = this.Contacts.Where(c => c.GUID == ct.GUID).FirstOrDefault();
                    if (contact != null)
                    {
                        // A contact still present is replaced at its own index by the stored one;
                        // a missing one is appended at the end, not at its former position.
                        int indexOf = this.Contacts.IndexOf(contact);
                        if (indexOf != -1)
                        {
                            this.Contacts.RemoveAt(indexOf);
                            this.Contacts.Insert(indexOf, ct);
                        }
                    }
                    else
                    {
                        this.Contacts.Add(ct);
                    }
                });
            
            CloseAddProjectDialogBox();
            MarkProjectAsUnChanged(string.Empty);
        }

        /// <summary>
        /// With no dialog command, the clicked project is broadcast on ShowProjectDetail; this
        /// form's own handler then reloads from it, or with null reloads the current project.
        /// </summary>
        private void CloseAddProjectDialogBox()
        {
            if (this.CloseDialogBox != null)
            {
                this.CloseDialogBox.Execute(null);
            }
            else
            {
                ProjectViewModel pViewModel = projectsListViewModel.Projects.Where(p => p.IsClicked).FirstOrDefault();
                Mediator.Instance.NotifyColleagues(ViewModelMessages.ShowProjectDetail, pViewModel);
            }
        }

        /// <summary>
        /// Returns true and shows a message when a project with another GUID has the same name
        /// ignoring case, lowercased under the current culture. A project's own name never
        /// conflicts, so a rename that only changes case passes.
        /// </summary>
        private bool CheckProjectNameExist(Project project)
        {
            ProjectViewModel pVMWithSameProjName = projectsListViewModel.Projects.Where(p => string.Compare(p.Project.Name.ToLower(), project.Name.ToLower()) == 0 && (p.Project.GUID != project.GUID)).FirstOrDefault();            
            if (pVMWithSameProjName != null)
            {                
                MessageBox.Show(Properties.Resources.ProjectNameExistMsg, Properties.Resources.ProjectNameExistMsgBoxHeading, MessageBoxButton.OK, MessageBoxImage.Hand);                
                FousProjectNameTextBox();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Moves the folder named after the old project under the attachments root to one named
        /// after the new project, when the old folder exists and the paths differ by more than
        /// letter case; any exception goes up to EditButtonPressed, which shows it.
        /// </summary>
        private void RenameAttachmentDirectory(string oldProjectName, string newProjectName)
        {
            string oldProjectDirectoryName = Path.Combine(this.myPortfolioAttachmentsFolderPath, oldProjectName);
            string newProjectDirectoryName = Path.Combine(this.myPortfolioAttachmentsFolderPath, newProjectName);

            try
            {
                // An unchanged name (or one changed only in case) names the same folder, which
                // Directory.Move refuses, so there is nothing to move then.
                if (Directory.Exists(oldProjectDirectoryName) && string.Compare(oldProjectDirectoryName, newProjectDirectoryName, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    Directory.Move(oldProjectDirectoryName, newProjectDirectoryName);
                }                                
            }
            catch (Exception)
            {
                // Rethrows unchanged, keeping the original stack trace.
                throw;
                
            }                        
        }
        
        #region Customer Contact Production Code

        // Opens up the AddCustomerView
        private void OpenAddContactDialog()
        {                                
            AddCustomerView _addCustomerView = new AddCustomerView();
            // The dialog gets the live Contacts collection, null in place of the contact that
            // DoubleClickContactRow passes, and the repository; it reaches back to this form
            // through the two AddProjectViewModel links.
            AddCustomerViewModel _addCustomerViewModel = new AddCustomerViewModel(this.Contacts, null, this.projectsListViewModel.ProjectsRepository);                        
            _addCustomerViewModel.AddProjectViewModel = this;
            _addCustomerViewModel.CustomerAddressViewModel.AddProjectViewModel = this;
            DialogBox _dBox = new DialogBox();
            FocusManager.SetFocusedElement(_addCustomerView, _addCustomerView.txtFirstName);
            _addCustomerViewModel.CloseDialogBox = new ComposableCommand(_dBox.Close);
            _addCustomerView.DataContext = _addCustomerViewModel;
            _dBox.Show(_addCustomerView, "Add Customer Contact", FrameworkIcons.AddProject32X32, Application.Current.MainWindow, false);                         
            // Checked after Show returns: only a count that differs from the saved snapshot marks
            // ContactCount as changed, so this check sees how many contacts exist, not which ones.
            if (this.Contacts.Count != this.lastSavedContactGUIDs.Count)
            {
                MarkProjectAsChanged("ContactCount", this.Contacts.Count.ToString());
            }
        }

        // The SelectedContact becomes the bound param
        private void DeleteContact(object obj)
        {
            // obj is the bound SelectedContact; after a Yes, the contact is queued for Cancel
            // before it leaves Contacts, and ContactCount records the new count.
            Contact contact = obj as Contact;

            MessageBoxResult _dRes = MessageBox.Show(Application.Current.MainWindow, string.Format(Properties.Resources.DeleteContactConfirmationMsg, contact.Name),
                Properties.Resources.DeleteContactConfirmationMsgHeading, MessageBoxButton.YesNo);

            if (_dRes == MessageBoxResult.Yes)
            {
                // The Contains check keeps one contact object from being queued twice.
                if (!ListOfContactsToBeReverted.Contains(contact))
                {
                    ListOfContactsToBeReverted.Add(contact);
                }
                this.Contacts.Remove(contact);
                MarkProjectAsChanged("ContactCount", this.Contacts.Count.ToString());
            }
        }

        private void DoubleClickContactRow()
        {
            if (SelectedContact != null)
            {
                AddCustomerView _addCustomerView = new AddCustomerView();
                // Same dialog as for adding, but given SelectedContact to edit; nothing is marked
                // changed here.
                AddCustomerViewModel _addCustomerViewModel = new AddCustomerViewModel(this.Contacts, SelectedContact, this.projectsListViewModel.ProjectsRepository);
                _addCustomerViewModel.AddProjectViewModel = this;
                _addCustomerViewModel.CustomerAddressViewModel.AddProjectViewModel = this;
                DialogBox _dBox = new DialogBox();
                FocusManager.SetFocusedElement(_addCustomerView, _addCustomerView.txtFirstName);
                _addCustomerViewModel.CloseDialogBox = new ComposableCommand(_dBox.Close);
                _addCustomerView.DataContext = _addCustomerViewModel;
                _dBox.Show(_addCustomerView, "Edit Customer Contact", FrameworkIcons.AddProject32X32, Application.Current.MainWindow, false);                
            }
        }

        #endregion Customer Contact Production Code
        
        #region Utility Methods
        
        /// <summary>
        /// Copies the six address fields one by one; the shipping wrapper and its address type stay
        /// as they are.
        /// </summary>
        public void CopyBillingAddressToShippingAddress()
        {            
            this.ShippingAdress.StreetAddress1 = this.BillingAdress.StreetAddress1;
            this.ShippingAdress.StreetAddress2 = this.BillingAdress.StreetAddress2;
            this.ShippingAdress.City = this.BillingAdress.City;
            this.ShippingAdress.State = this.BillingAdress.State;
            this.ShippingAdress.Country = this.BillingAdress.Country;
            this.ShippingAdress.PostalCode = this.BillingAdress.PostalCode;            
        }

        #endregion Utility Methods

        #endregion Properties
    }
}
