using System.Windows;
using System.Windows.Controls;

using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    /// <summary>
    /// Command to allow control over the 'IsHybrid' flag of the aggregate.
    /// Unset is a rare case capability, used to reverse a mistake of setting hybrid but did not end up with 
    /// needing any SSD. So set unset actually with delete raid group of cache drives and SSD device element, 
    /// and then unset IsHybrid flag.
    /// And in Open Setup usually there is no logic to do what we are doing, but allowed here so we could 
    /// provide maximum control in SDS tool. Please refer to 'User Story -Set/Unset Hybrid Flag' for rundown
    /// of the logic and business rules.
    /// </summary>
    public class SetUnsetAggregateHybridCommand : CommandWithUndoSupport
    {
        #region public properties

        /// <summary>
        /// We need the aggregate as member to of this command to tell aggregate when executing,
        /// because selected aggregate might change when aggregate style UI(?) is "renewed", if we
        /// still rely on the grid seltction in this command we will get null later when the reference
        /// path gets broken during re-binding.
        /// </summary>
        public Aggregate Aggregate
        {
            // Kept as a dependency property so XAML can bind the aggregate directly to the
            // command, instead of reading it from the grid selection at execute time.
            get { return (Aggregate)GetValue(AggrProperty); }
            set { SetValue(AggrProperty, value); }
        }

        #endregion

        #region private members

        public static readonly DependencyProperty AggrProperty =
            DependencyProperty.Register("Aggregate", typeof(Aggregate), typeof(SetUnsetAggregateHybridCommand), new UIPropertyMetadata(null));

        #endregion

        #region public methods

        /// <summary>
        /// Command awlays returns true unless the aggregate is null.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public override bool CanExecute(object parameter)
        {
            // Null is the only thing checked; whether the aggregate is already hybrid does not
            // disable the command.
            return (Aggregate == null)? false : true;      
        }

        #endregion

        #region protected methods
        /// <summary>
        /// Need to know the intention of set or unset from parameter.
        /// if set, just delegate to the aggregate eventuall setter to handle the rest.
        /// if unset, we need to make sure first delete the raidgroup and then unset.
        /// </summary>
        /// <param name="parameter"></param>
        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            // The parameter must be a boxed bool; null or a string from XAML throws here.
            var isSetIntention = (bool)parameter;
            if (isSetIntention)
            {
                // Setting only changes the flag; any cache drives are left to the aggregate's own
                // setter.
                Aggregate.IsHybrid = true;  
            }
            else
            {
                // The cached raid group is destroyed while IsHybrid is still true, because the
                // caching raid group can only be found with the flag set. Moving the flag change
                // earlier would leave the cache drives behind.
                var rb = new AggregateRaidGroupRebuilder(Aggregate);
                rb.DestoryCachedRaidGroupOnly();
                // flag must change before, otherwise, Caching raidgroup getter does not work with IsHybrid false.
                Aggregate.IntendedCacheDriveCapacityInfo = null;
                // The intended cache capacity and count are cleared before the flag, so nothing
                // remains that could bring the cache back.
                Aggregate.IntendedCacheDriveCount = 0;
                Aggregate.IsHybrid = false;
            }
        }

        /// <summary>
        /// Textual description of the command, used in undo/ redo support.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        protected override string GetOperationDescription(object parameter)
        {
            // One fixed description covers both set and unset, so the undo history cannot tell
            // them apart.
            return "Enable or Disable Aggregate Hybrid";
        }
        #endregion
    }
}
