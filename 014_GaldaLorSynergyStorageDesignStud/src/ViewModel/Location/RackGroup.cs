/*
 * Groups rack-positioned items by rack number for display and handles drag and drop between racks.
 * Rack number 0 is the "Automatically Positioned" group. Both commands cast their parameter to
 * DragDropParameter and pass each dragged IHaveRackPosition to DropOnto. DropOnto either copies
 * the target group's rack number or, when the drop target is not a RackGroup, gives the item the
 * next rack number at its site. The changes are written straight onto the items; the grouping
 * itself is not regrouped here.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using Telerik.Windows.Controls.DragDrop;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Location {
    public class RackGroup 
    {
        public RackGroup(IGrouping<int, IHaveRackPosition> g) 
        {
            this.Members = g;
            AttachCommand();
        }
        public int RackNumber {
            get { return this.Members.Key; }
        }

        /// <summary>
        /// For example, key 0 shows "Automatically Positioned" and key 3 shows "Rack 3".
        /// </summary>
        public string DisplayName {
            get {
                return RackNumber == 0 ? "Automatically Positioned" : string.Format("Rack {0}", RackNumber);
            }
        }

        public IGrouping<int, IHaveRackPosition> Members { get; set; }

        #region Commands

        public ComposableCommand DragCommand { get; private set; }
        public ComposableCommand DropCommand { get; private set; }

        #endregion

        public void AttachCommand() 
        {
            this.DragCommand = new ComposableCommand(
                p => this.DragSystem(p)
           );

            this.DropCommand = new ComposableCommand (
               p => this.DropSystem(p)
           );
        }
  
        /// <summary>
        /// This acts only when the status is DragCancel, and it applies the same move as a
        /// completed drop. A parameter that is not a DragDropParameter causes a
        /// NullReferenceException.
        /// </summary>
        void DragSystem(object param) {
            var dragdropparameter = param as DragDropParameter;
            var draggedItems = dragdropparameter.DraggedItem as IEnumerable<object>;
            var dropped = dragdropparameter.DroppedItem;
            if (dragdropparameter.DragStatus == DragStatus.DragCancel) 
            {
                if ( draggedItems != null && draggedItems != null )
                {
                    var rackDroppedOnto = dropped as RackGroup;
                   
                    draggedItems
                        .OfType<IHaveRackPosition>()
                        .ToList()
                        .ForEach(
                        m =>
                            {
                                DropOnto(m, rackDroppedOnto);
                            }
                        );
                }
            }
        }

        /// <summary>
        /// This acts only on DropComplete. The dragged items are copied with ToList before any
        /// RackNumber is changed.
        /// </summary>
        void DropSystem(object param) 
        {
            var dragdropparameter = param as DragDropParameter;
            var draggedItems = dragdropparameter.DraggedItem as IEnumerable<object>;
            var dropped = dragdropparameter.DroppedItem;
            if (dragdropparameter.DragStatus == DragStatus.DropComplete) 
            {
                if ( draggedItems != null )
                {
                    var rackDroppedOnto = dropped as RackGroup;

                    draggedItems
                        .OfType<IHaveRackPosition>()
                        .ToList()
                        .ForEach(
                        m =>
                            {
                                DropOnto(m, rackDroppedOnto);
                            }
                        );
                }
            }
        }

        /// <summary>
        /// A RackGroup target wins, even the automatic group with rack 0. Otherwise only items that
        /// also belong to a site get a new rack number. It returns false when nothing was changed.
        /// </summary>
        bool DropOnto(IHaveRackPosition memberDragged, RackGroup rackDroppedOnto) 
        {
            if (memberDragged != null) 
            {
                if (rackDroppedOnto != null) 
                {
                    memberDragged.RackNumber = rackDroppedOnto.RackNumber;
                    return true;
                }

                var siteMember = memberDragged as IBelongToSite;
                if (siteMember != null) 
                {
                    memberDragged.RackNumber = GetNextRackNumberAtSite(siteMember);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// For an item with no site, the candidates are every model object without a site. This
        /// needs the item to be a BelongsToScenario, or the cast throws.
        /// </summary>
        int GetNextRackNumberAtSite(IBelongToSite siteMember) 
        {
            IEnumerable<IBelongToSite> members;
            if (siteMember.Site != null) {
                members = siteMember.Site.Members;
            } else {
                members = ((BelongsToScenario)siteMember).Model.OfType<IBelongToSite>().Where(m => m.Site == null);
            }

            // The dragged item itself is counted. With rack numbers {0, 1, 3}, the largest key is
            // 3, so the result is 4. Max throws on an empty sequence.
            return members.OfType<IHaveRackPosition>().GroupBy(r => r.RackNumber).Max(g => g.Key) + 1;
        }
    }
}
