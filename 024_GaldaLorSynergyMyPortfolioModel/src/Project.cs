/*
 * Models a project with customer details, dates, scenario metadata and attachments for XML
 * serialization, while selection and expansion flags and the export list stay out of the XML. The
 * constructor seeds the customer, both collections and a fresh GUID, so the add and remove helpers
 * can use the collections at once. Identity rests on GUID alone: Equals and GetHashCode ignore
 * every other field.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace GaldaLor.Synergy.MyPortfolio.Model
{
    [Serializable]
    public class Project
    {
        private bool isSelected;
        private bool isExpanded;

        public Project()
        {
            this.Customer = new Customer();
            this.Scenarios = new ObservableCollection<ScenarioMetadata>();
            this.Attachments = new ObservableCollection<Attachment>();
            // Unique per new project; a deserialized or copied project can overwrite it through
            // the public setter.
            this.GUID = Guid.NewGuid().ToString();
        }

        public string GUID { get; set; }
        public string Name { get; set; }
        public string CustomerName { get; set; }
        public string OpportunityID { get; set; }
        public string SalesOrderNumber { get; set; }
        public Nullable<DateTime> ImplementationDate { get; set; }
        public Nullable<DateTime> GoLiveDate { get; set; }
        public string PSAProjectNumber { get; set; }
        public Customer Customer { get; set; }
        public string Notes { get; set; }
        public string Version { get; set; }
        public string PublishedDate { get; set; }
        public string PublisherName { get; set; }
        public Nullable<DateTime> CreateDate { get; set; }

        /// <summary>
        /// View state only, excluded from XML so it is not saved with the project.
        /// </summary>
        [XmlIgnore]
        public bool IsSelected
        {
            get { return this.isSelected; }
            set
            {
                // Assigns only when the value actually changes; nothing else here reacts to the
                // change.
                if (this.isSelected != value)
                {
                    this.isSelected = value;
                }
            }
        }

        [XmlIgnore]
        public bool IsExpanded
        {
            get { return this.isExpanded; }
            set
            {
                if (this.isExpanded != value)
                {
                    this.isExpanded = value;
                }
            }
        }
        public ObservableCollection<ScenarioMetadata> Scenarios { get; set; }
        public ObservableCollection<Attachment> Attachments { get; set; }
        [XmlIgnore]
        public List<Attachment> AttachmentsToExport { get; set; }

        public void AddScenario(ScenarioMetadata scenario)
        {
            this.Scenarios.Add(scenario);
        }

        public void RemoveScenario(ScenarioMetadata scenario)
        {
            // Removes the first matching item; an item not present leaves the collection
            // unchanged.
            this.Scenarios.Remove(scenario);
        }

        public void AddAttachment(Attachment atachment)
        {
            this.Attachments.Add(atachment);
        }

        public void RemoveAttachment(Attachment atachment)
        {
            this.Attachments.Remove(atachment);
        }

        public override bool Equals(object obj)
        {
            Project candidate = obj as Project;

            if (candidate == null)
                return false;

            return this.GUID.Equals(candidate.GUID);
        }

        public override int GetHashCode()
        {
            // Seed 13 times 7 gives 91, so the result is 91 plus the GUID's hash, matching Equals
            // since both use GUID alone.
            int hash = 13;
            hash = (hash * 7) + this.GUID.GetHashCode();
            return hash;
        }
    }
}
