/*
 * Models one breadcrumb entry as a node in a tree: Parent links upward, SubItems downward, and
 * NavigateCommand is what the entry runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
    [AutoNotifyPropertyChanged]
    public partial class BreadCrumb : IHaveOnPropertyChangedMethod
    {
        public BreadCrumb Parent { get; set; }
        public string Text { get; set; }
        /// <summary>
        /// False for null or empty SubItems; Count() walks the whole sequence on each read.
        /// </summary>
        public bool HasSubItems { get { return SubItems != null && SubItems.Count() > 0; } }
        public ComposableCommand NavigateCommand { get; set; }
        public IEnumerable<BreadCrumb> SubItems { get; set; }
    }
}
