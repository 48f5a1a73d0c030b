using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.CommonMath;
using System;
using System.Linq;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Data;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ThirdPartyStorage
{    
    /// <remarks>
    /// Note that several of the properties defined within this class (such as ZoneChecksum, BlockChecksum, LunSize, ONTAPLunSize)
    /// simply wrap properties contained in the Drive instance (but with additional runtime logic). In order to ensure the 
    /// LUN view up-to-date with consumers of the Drive class, we initialize this VM with a PropertyChangedEventManager so that
    /// propertychanged events for the drive are picked up, and invokes appropriate PropertyChanged notifications. For future
    /// extensibility, take care that any property that can be potentially modfied through both here and the Drive class
    /// initiates a notification.
    /// </remarks>
    [AutoNotifyPropertyChanged]
    public class ThirdPartyLUNViewModel : ThirdPartyStorageViewModelBase, IWeakEventListener
    {
        private long lunSize;
        /// <summary>
        /// This is set while SetLunSize writes Size_Bytes. The resulting change event then does not
        /// call Initialize and overwrite lunSize with a value re-read and truncated from bytes.
        /// </summary>
        private bool updating;

        public ThirdPartyLUNViewModel(ThirdPartyDrive drive)
        {
            Drive = drive;
            Initialize();
            
            // The weak listeners and the direct subscription all route to the same handler, so
            // changes made to the drive elsewhere are reflected in this view.
            PropertyChangedEventManager.AddListener(Drive, this, "Size_Bytes");
            PropertyChangedEventManager.AddListener(Drive, this, "Checksum");
            Drive.PropertyChanged += OnThirdPartyDrivePropertyChanged;
        }

        private void OnThirdPartyDrivePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Triggered by changes made to the underlying Drive instance outside this class; note that we can ignore any 
            // such changes made to priorityGroup, as this is not editable in an ONTAP 3PAR/XIV LUN view.
            if(e.PropertyName == "Size_Bytes" && !updating)
                Initialize();
            // A checksum change flips both radio-style properties, so both must raise
            // notifications.
            if (e.PropertyName == "Checksum")
            {
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("BlockChecksum");
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("ZoneChecksum");
            }
            
            ((IHaveOnPropertyChangedMethod) this).OnPropertyChanged("LunSize");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("ONTAPLunSize");
        }

        public ThirdPartyDrive Drive { get; private set; }

        [AlsoNotifyForDerivedProperties("ONTAPLunSize")]
        public long LunSize
        {
            get { return lunSize;  }
            // The backing field keeps the typed value. The drive gets the converted byte size and
            // a new capacity summary. The derived size is announced by hand (the aspect is unwoven).
            set { lunSize = value; SetLunSize(lunSize); OnPropertyChanged("ONTAPLunSize"); }
        }

        public bool BlockChecksum
        {
            get { return Drive.Checksum == ThirdPartyDrive.ChecksumType.Block; }
            // Setting false is ignored. The checksum only changes when the other option is set to
            // true.
            set { if (value) Drive.Checksum = ThirdPartyDrive.ChecksumType.Block; OnPropertyChanged("ONTAPLunSize"); }
        }

        public bool ZoneChecksum
        {
            get { return Drive.Checksum == ThirdPartyDrive.ChecksumType.Zone; }
            set { if (value) Drive.Checksum = ThirdPartyDrive.ChecksumType.Zone; OnPropertyChanged("ONTAPLunSize"); }
        }

        public string ONTAPLunSize
        {
            get
            {
                return string.Format("{0:0.##} MB", GetONTAPSize_MB());
            }
        }

        private void SetLunSize(decimal value)
        {
            updating = true;
            Drive.Size_Bytes = ConvertSizeToByte(value, "GB");
            var lunSizeinGB = ConvertByteToSizeInUnit(Drive.Size_Bytes, "GB");
            // The summary is built from the GB value re-derived from the stored bytes, not from
            // the raw input.
            Drive.CapacitySummary = new DriveSummary(DriveType.LUN, 0M, lunSizeinGB, 0.938M * lunSizeinGB, 0M);
            updating = false;
        }

        private void Initialize()
        {
            // This truncates to whole GB using integer division. For example, 1,610,612,736,000
            // bytes (1.5 GB in these units) gives 1.
            lunSize = ConvertByteToSizeInUnit(Drive.Size_Bytes, "GB");            
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("LunSize");
        }

        private double GetONTAPSize_MB()
        {
            var ontapsize = 0D;
            var lunsizeinmb = ConvertByteToSizeInUnit(Drive.Size_Bytes, "MB");

            if (null != Drive.DriveSet)
            {
                var equivalent_gb_multiplier = 0L;
                var array = Drive.DriveSet.Array;
                    
                var lunsizeingb = ConvertByteToSizeInUnit(Drive.Size_Bytes, "GB");

                if (lunsizeingb > 0)
                {
                    // A row matching both vendor and model replaces the plain MB size with GB ×
                    // that row's conversion factor, converted to MB. If several rows match, the
                    // last one wins. With no match, or a size under 1 GB, the plain byte-based MB
                    // stays.
                    foreach (var row in LazyDataManagerLoader.DataManager.VSeriesThirdPartyStorageSupport)
                    {
                        if (row.VendorName.Equals(array.ThirdPartyVendor) && row.ModelName.Equals(array.ThirdPartyModel))
                        {
                            // get the GBtoByteConversionFactor for the current model from ThirdPartyStorageSupport
                            equivalent_gb_multiplier = row.GBtoByteConversionFactor;
                            // convert the ONTAP lun size to MB using the retrieved GBtoByteConversionFactor value
                            var equivalentsizeinbytes = lunsizeingb * equivalent_gb_multiplier;
                            lunsizeinmb = ConvertByteToSizeInUnit(equivalentsizeinbytes, "MB");
                        }
                    }
                }
            }

            // Example: 100 GB with block checksum gives 102400 × 0.99 × 0.875 = 88704 MB. With
            // zone checksum it gives 101376 MB.
            if (BlockChecksum)
            {
                // 4K block checksum - 87.5% (0.875) of LUN size is usable
                ontapsize = 0.875;
            }
            else
            {
                // Otherwise 100% (1) of ONTAP LUN space can be used.
                ontapsize = 1;
            }
            
            // N.B. In ONTAP, each LUN will have 1% of the total size reserved for 'snapshot' usage, and therefore we only
            // display 99% as being usable for the customer.
            return lunsizeinmb * 0.99 * ontapsize;
        }

        private Int64 ConvertSizeToByte(decimal inputvalue, string unit)
        {
            // 1048576000 = 1000 × 1024 × 1024. This is the exact inverse of the "GB" branch of
            // ConvertByteToSizeInUnit.
            var value = new Decimal(1048576000);
            return (Int64)(((GB)inputvalue).Value * value);
        }

        private Int64 ConvertByteToSizeInUnit(Int64 bytevalue, string unit)
        {
            Decimal outputvalue = new Decimal(0);

            switch(unit)
            {
                case "MB":
                    // This is Int64 integer division, done before the result is widened to
                    // decimal, so fractions are dropped. For example, 1048576000 bytes gives 1024
                    // MB and 1 GB.
                    outputvalue = bytevalue / 1000 / 1024;
                    break;

                case "GB":
                    outputvalue = bytevalue / 1000 / 1024 / 1024;
                    break;

                default:
                    // Only "MB" and "GB" are accepted. Any other unit throws.
                    throw new NotImplementedException();
            }

            return (Int64)outputvalue;
        }

        public override UserControl CreateView()
        {
            return new View.ThirdPartyStorage.ThirdPartyLUNView();
        }

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(PropertyChangedEventManager))
            {
                OnThirdPartyDrivePropertyChanged(sender, e as PropertyChangedEventArgs);                
            }
            // Returning true reports every delivered event as handled, including those from other
            // manager types.
            return true;
        }
    }
}
