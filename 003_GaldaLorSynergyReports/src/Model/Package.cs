/*
 * Bindable item with a name, a sold flag and a list of qualifications. Setting IsSold to true
 * clears the check mark on every qualification. Each set of IsSold raises PropertyChanged for that
 * name, even when the value does not change. QualificationsVisibility shows the qualification list
 * only when it has entries, and no change notification is raised for that property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace GaldaLor.Synergy.Reports.Model
{
    public class Package
    {
        private bool isSold;
        public string Name { get; set; }
        public bool IsSold
        {
            get { return isSold; }
            set
            {
                isSold = value;
                // Qualifications must be assigned before IsSold is set to true, because the loop
                // enumerates it.
                if (value)
                {
                    //When dair or sps selected, uncheck all qualifications.
                    foreach (Qualification q in Qualifications)
                    {
                        q.IsChecked = false;
                    }
                }

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IsSold"));
                }
            }
        }

        public IEnumerable<Qualification> Qualifications { get; set; }
        public Visibility QualificationsVisibility
        {
            get
            {
                // Reading this property enumerates Qualifications each time, and it needs a
                // non-null sequence.
                if (Qualifications.Count() > 0)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
