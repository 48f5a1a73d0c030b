/*
 * Holds the user's storage capacity request for binding: an integer capacity bounded by
 * MinCapacity and MaxCapacity, its units as the text TB or TiB, and the SAN share as a percent.
 * The constructor picks the starting units from the unit-base setting and wires two nested
 * commands that turn UI parameters into calls on the units and SANPercent setters. Changing units
 * raises the two unit flags and pushes RequestedCapacity through its own setter, while every
 * SANPercent assignment rebuilds SANPercentLabel.
 */
using System;
using System.Linq;
using System.Windows.Input;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.QuickPlatformSelector.Util;
using GaldaLor.Synergy.Common;

namespace GaldaLor.Synergy.QuickPlatformSelector.ViewModel
{
  public class StorageRequirementViewModel : PropertyNotifier, IExposeTheBasicCapacityRequirement
  {
    #region parameters

    private decimal minCapacity = 1.0m;
    private decimal maxCapacity = MaximumCapacityDefault;

    private int requestedCapacity = 10;
    private string strRequestedCapacityUnits;

    private int sanPercent = 0;
    private string strSANPercentLabel = string.Empty;

    private const decimal MinimumCapacityDefault = 1m;
    /// <summary>
    /// Computed once, when the type is first used: the largest MaxRawCapacity_GB over
    /// BoundPlatformOS, cast through GB and TB to a decimal; it seeds maxCapacity and is assigned
    /// again in the constructor.
    /// </summary>
    public static decimal MaximumCapacityDefault = (decimal)(TB)(GB)LazyDataManagerLoader.DataManager.BoundPlatformOS.Max(p => p.MaxRawCapacity_GB);

    #endregion

    #region convenience properties
    public string CapacityUnitsTB
    {
        get { return "TB"; }
    }
    public string CapacityUnitsTiB
    {
        get { return "TiB"; }
    }
    #endregion

    #region properties

    /// <summary>
    /// Minimum capacity that the system will support.
    /// </summary>
    public decimal MinCapacity
    {
        get { return minCapacity; }
        set { SetProperty(ref minCapacity, value, "MinCapacity"); }
    }

    /// <summary>
    /// Maximum capacity that the system will support.
    /// </summary>
    public decimal MaxCapacity
    {
        get { return maxCapacity; }
        set { SetProperty(ref maxCapacity, value, "MaxCapacity"); }
    }

    /// <summary>
    /// The capacity that the user has requested.
    /// </summary>
    public int RequestedCapacity
    {
        get { return requestedCapacity; }
        set { SetProperty(ref requestedCapacity, value, "RequestedCapacity"); }
    }

    /// <summary>
    /// What units the user has selected.
    /// </summary>
    public string RequestedCapacityUnits
    {
        get { return strRequestedCapacityUnits; }
        set
        {
            // Notifications are raised only when the text actually changes, so reselecting the
            // current units does nothing.
            if (this.strRequestedCapacityUnits != value)
            {
                this.strRequestedCapacityUnits = value;
                FirePropertyChangedEvent("RequestedCapacityUnits");
                FirePropertyChangedEvent("IsRequestedCapacityUnitsTiB");
                FirePropertyChangedEvent("IsRequestedCapacityUnitsTB");
                // Runs after the unit flags are raised, so anything reacting to the capacity sees
                // the new units already stored.
                this.RequestedCapacity = this.RequestedCapacity;  // force update of sliders etc.
            }
        }
    }

    /// <summary>
    /// What percent of the capacity is for SAN.
    /// </summary>
    public int SANPercent
    {
      get { return this.sanPercent; }
      set
      {
        SetProperty(ref sanPercent, value, "SANPercent");
        FirePropertyChangedEvent("SANPercent");
        // Rebuilds the label on every assignment, even when the percent is unchanged.
        UpdateSanPercentLabel();
      }
    }

    /// <summary>
    /// Label for SAN percentage used above the slider.
    /// </summary>
    public string SANPercentLabel
    {
      get { return strSANPercentLabel; }
      set { SetProperty(ref strSANPercentLabel, value, "SANPercentLabel"); }
    }

    /// <summary>
    /// Conveniance property for data binding.
    /// </summary>
    public bool IsRequestedCapacityUnitsTiB
    {
        // Dereferences the units without a null check; the constructor always assigns them, and
        // SetRequestedCapacityUnitsCommand skips a null parameter.
        get { return RequestedCapacityUnits.Equals(CapacityUnitsTiB); }
    }

    /// <summary>
    /// Conveniance property for data binding.
    /// </summary>
    public bool IsRequestedCapacityUnitsTB
    {
        get { return RequestedCapacityUnits.Equals(CapacityUnitsTB); }
    }

    /// <summary>
    /// Command to select the units: either TB or TiB.
    /// </summary>
    public ICommand SetRequestedCapacityUnits { get; private set; }

    /// <summary>
    /// Command to select the percent of NAS and SAN.
    /// </summary>
    public ICommand SetSANPercent { get; private set; }

    #endregion

    #region constructor

    public StorageRequirementViewModel()
    {
      this.SetRequestedCapacityUnits = new SetRequestedCapacityUnitsCommand(this);
      this.SetSANPercent = new SetSANPercentCommand(this);

      // The field is assigned before the property, so the setter finds the value unchanged and
      // construction raises no unit notifications; any setting other than base2 falls back to TB.
      if ("base2".Equals(SynergySettings.Instance.GetUnitBase()))
      {
          strRequestedCapacityUnits = CapacityUnitsTiB;
          this.RequestedCapacityUnits = CapacityUnitsTiB;
      }
      else
      {
          strRequestedCapacityUnits = CapacityUnitsTB;
          this.RequestedCapacityUnits = CapacityUnitsTB;
      }
      this.MinCapacity = MinimumCapacityDefault;
      this.MaxCapacity = MaximumCapacityDefault;
      // Sets the starting label, "100% NAS  /  0% SAN".
      this.SANPercent = 0;
    }

    #endregion

    #region private methods

    internal class SetRequestedCapacityUnitsCommand : ICommand
    {
        StorageRequirementViewModel myVM;

        public SetRequestedCapacityUnitsCommand(StorageRequirementViewModel srvm)
        {
            myVM = srvm;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// CanExecute always returns true, so handlers are discarded and never raised.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public void Execute(object parameter)
        {
            if (parameter != null)
            {
                // The parameter's text becomes the units as given, e.g. "TiB"; a null parameter
                // leaves the units unchanged.
                myVM.RequestedCapacityUnits = parameter.ToString();
            }
        }
    }

    internal class SetSANPercentCommand : ICommand
    {
      StorageRequirementViewModel myVM;

      public SetSANPercentCommand(StorageRequirementViewModel srvm)
      {
        myVM = srvm;
      }

      public bool CanExecute(object parameter)
      {
        return true;
      }

      public event EventHandler CanExecuteChanged
      {
        add { }
        remove { }
      }

      /// <summary>
      /// Accepts only whole numbers from 0 to 100: "45" sets 45, while "150" or "abc" leave
      /// SANPercent as it is.
      /// </summary>
      public void Execute(object parameter)
      {
        if (parameter != null)
        {
          int x = -1;
          if (!int.TryParse(parameter.ToString(), out x))
          {
            // TryParse sets x to 0 on failure; resetting it to -1 keeps unparsable text from being
            // taken as 0% SAN.
            x = -1;
          }
          if (x >= 0 && x <= 100)
          {
            myVM.SANPercent = x;
          }
        }
      }
    }


    /// <summary>
    /// Update the label for the percentage of capacity used for SAN.
    /// </summary>
    private void UpdateSanPercentLabel()
    {
      // NAS is the remainder of 100: SANPercent 30 gives "70% NAS  /  30% SAN".
      SANPercentLabel = string.Format("{0:N0}% NAS  /  {1:N0}% SAN", (100 - SANPercent), SANPercent);
    }
    #endregion
  }
}
