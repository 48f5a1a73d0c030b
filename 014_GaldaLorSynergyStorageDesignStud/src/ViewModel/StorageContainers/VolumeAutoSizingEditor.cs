using System;
using System.Diagnostics.CodeAnalysis;
using SynModel = GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ViewModelSupport;

using SizeBytes = System.Int64;
using SizeMiB = System.Decimal;
using CoreUnits = GaldaLor.Synergy.CommonMath.Units;
using Core = GaldaLor.Synergy.Core;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
  public class VolumeAutoSizingEditor : VolumeSizingEditorBase
  {
    int requestedUsableSizeGiB;

    public VolumeAutoSizingEditor(SynModel.Volume volume)
      : base(volume)
    {
      requestedUsableSizeGiB = (int)Math.Round(VolUsableSize_GiB);
    }

    public int MaxVolSize_GiB { get { return (int) (decimal) (CoreUnits.GiB) GetMaxAggregateSize(); } }

    // Since, amount of the space increases or decreases with the same amount as the usable size,
    // an auto sized volume's usable size is described by the amount of GiB.
    /// <summary>
    /// The total amount of space(GiB) that the Volume should have, after all considerations(snap reserve, thin provisioning)
    /// </summary>
    public int RequestedUsableSize
    {
      get
      {
        // A zero size is replaced by 1 GiB, and the provisioned size is also set to 1 GiB so they
        // stay matched; reading the property can therefore change the volume.
        if (requestedUsableSizeGiB == 0)
        {
          Volume.ProvisionedSize_Bytes = 1024L * 1024 * 1024; // PSize should at least be 1 GB and this is a fix.
          requestedUsableSizeGiB = 1;
        }
        return requestedUsableSizeGiB;
      }

      set
      {
        // Remember that this is converted to calculated size in bytes. 
        requestedUsableSizeGiB = value;
        // Provisioned size is enlarged so that usable space stays after the reserve: 90 GiB with a
        // 10% reserve gives 90 / 0.9 = 100 GiB. A 100% reserve would divide by zero.
        Volume.ProvisionedSize_Bytes = CoreUnits.SizeConverter.ConvertSizeToByte(
          value / (1 - (decimal)Volume.SnapReserve_Pct / 100), "GiB");
      }
    }

    public bool IsThinProvisioning
    {
      get
      {
        // Thin provisioning means a guarantee of "none"; every other guarantee counts as thick.
        if (VolGuarantee == "none")
          return true;
        else
          return false;
      }
      set
      {
        // Turning thin provisioning off always sets the guarantee to "volume", whatever it was
        // before.
        if (value)
          SetVolGuarantee("none");
        else
          SetVolGuarantee("volume");
      }
    }

    public bool IsThickProvisioning
    {
      get
      {
        if (VolGuarantee != "none")
        {
          return true;
        }
        else
        {
          return false;
        }
      }
    }

    #region private/protected methods

    public override void OnVolumePropertiesChanged(object sender, System.ComponentModel.PropertyChangedEventArgs arg)
    {
      base.OnVolumePropertiesChanged(sender, arg);
      if (arg.PropertyName == "SnapReserve_Pct")
      {
        // Recalculate on snap reserve % change
        Volume.ProvisionedSize_Bytes = CoreUnits.SizeConverter.ConvertSizeToByte(requestedUsableSizeGiB / (1 - (decimal)Volume.SnapReserve_Pct / 100), "GiB");
      }
    }

    #endregion
  }
}
