/*
 * Wraps a ScenarioModel for a cabinet dialog. The constructor builds one CabinetPlaceholder per
 * storage system, records how many there are, enables the table and wires the cancel command.
 * Cancelling only runs whatever command the view has put in CloseDialogBox.
 */
using Microsoft.Win32;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using System.Windows;
using GaldaLor.Synergy.PowerpointExporter.Utility;
using System.Linq;
using System.Collections.Generic;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Metrics;

namespace GaldaLor.Synergy.PowerpointExporter.ViewModel
{
    public class CabinetViewModel
    {
        private bool checkboxEnable;
        private ScenarioModel scenarioModel;
        private List<CabinetPlaceholder> cabinetList;
        private int cabinets;

        public CabinetViewModel(ScenarioModel scenarioModel)
        {
            this.scenarioModel = scenarioModel;
            cabinetList = new List<CabinetPlaceholder>();
            CreateCabinetPlaceholders();

            // Counted from the model rather than from cabinetList; since Cabinets is settable, the
            // two may later differ.
            this.cabinets = scenarioModel.StorageSystems.Count;

            checkboxEnable = true;

            AttachCommands();
        }

        private void CreateCabinetPlaceholders()
        {
            // ToList copies the model's collection before the loop, so placeholders keep the
            // model's order.
            var storageSystemList = scenarioModel.StorageSystems.ToList();
            foreach (var storageSystem in storageSystemList)
            {
                cabinetList.Add(new CabinetPlaceholder(storageSystem));
            }
        }
        private void AttachCommands()
        {
            CancelButtonCommand = new ComposableCommand(CancelButtonPressed);
        }
        public List<CabinetPlaceholder> StorageSystems
        {
            get
            {
                // Returns the list itself, not a copy, so callers can change it.
                return cabinetList;
            }
        }
        /// <summary>
        /// Set by the view; while it is null, cancel closes nothing.
        /// </summary>
        public ComposableCommand CloseDialogBox
        {
            get;
            set;
        }
        public ComposableCommand CancelButtonCommand { get; private set; }
        private void CancelButtonPressed()
        {
            CloseLoginDialogBox();
        }

        public int Cabinets
        {
            get
            {
                return cabinets;
            }
            set
            {
                this.cabinets = value;
            }
        }

        /// <summary>
        /// Starts as true, set in the constructor.
        /// </summary>
        public bool IsTableEnabled
        {
            get
            {
                return checkboxEnable;
            }
            set
            {
                checkboxEnable = value;
            }
        }

        private void CloseLoginDialogBox()
        {
            // Without an assigned command, closing is silently skipped.
            if (CloseDialogBox != null)
            {
                CloseDialogBox.Execute(null);
            }
        }

      
    }
}
