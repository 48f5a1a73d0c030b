/*
 * Lets the user drag volumes and qtrees from non-C-mode storage systems onto a controller, a
 * vFiler-zero entry or a virtual filer, and assigns or clears their virtual filer. The drop
 * handler acts only on a completed drop, takes the first dragged item and dispatches on its type
 * to a volume or qtree mapping routine. Both routines change nothing unless the dragged item sits
 * on the same controller as the drop target, reached through its aggregate. The scenario model is
 * taken from the parent at construction and is shared by the list and the mappings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View.Virtualization;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization {
    [AutoNotifyPropertyChanged]
    public class MappedStorageToVFilerNavigationViewModel : BaseNavigationViewModel {
        private ScenarioModel model;

        public MappedStorageToVFilerNavigationViewModel(IControlOverallNavigation parentViewModel) : base(parentViewModel) {
            // Captured once, so a later change of the parent's ScenarioModel is not seen here.
            model = parentViewModel.ScenarioModel;
            DragCommand = new ComposableCommand((param) => Drag(param));
            DropCommand = new ComposableCommand((param) => Drop(param));
        }

        public IEnumerable<StorageSystem> StorageSystems {
            get {
                // The Where is lazy, so each get re-filters the model's current systems.
                return model.StorageSystems.Where(system => !system.IsCMode);
            }
        }

        public override UserControl CreateView() {
            return new MappedStorageToVFilerNavigationView();
        }

        protected override UserControl CreateWelcomeView() {
            return new MappedStorageToVFilerWelcomeView();
        }

        public ComposableCommand DragCommand { get; private set; }
        public ComposableCommand DropCommand { get; private set; }

        private void Drag(Object parameter) {
        }

        private void Drop(Object parameter) {
            DragDropParameter dragParameter = parameter as DragDropParameter;
            IEnumerable<Object> draggedItems = dragParameter.DraggedItem as IEnumerable<Object>;
            // Other drag statuses are ignored. Only the first dragged item is used; an empty list
            // gives null, which matches neither branch.
            if (dragParameter.DragStatus == Telerik.Windows.Controls.DragDrop.DragStatus.DropComplete) {
                Object firstDraggedItem = draggedItems.FirstOrDefault();

                if (firstDraggedItem is Volume) {
                    MapVolumeToVFiler(firstDraggedItem as Volume, dragParameter.DroppedItem);
                } else if (firstDraggedItem is Qtree) {
                    MapQtreeToVFiler(firstDraggedItem as Qtree, dragParameter.DroppedItem);
                }
            }
        }

        private void MapVolumeToVFiler(Volume volume, Object droppedItem) {
            // This counts the volume's qtrees that have a virtual filer, not distinct filers, and
            // is re-enumerated on every Count() call.
            IEnumerable<VirtualFiler> vfilers = volume.Qtrees
                .Where(qtree => qtree.VirtualFiler != null)
                .Select(q => q.VirtualFiler);
            if (droppedItem is Controller || droppedItem is VFilerZeroRepresentative) {
                Controller controller;
                controller = droppedItem is Controller ? droppedItem as Controller : (droppedItem as VFilerZeroRepresentative).Controller;
                // The volume's filer is cleared only if at most one of its qtrees is mapped.
                if (IsDraggedVolumePartOfTheSameController(volume, controller) && vfilers.Count() <= 1) {
                    // Root storage is released first so the filer does not keep pointing at a
                    // volume that no longer maps to it.
                    if (volume.VirtualFiler != null && volume.VirtualFiler.RootStorage == volume) {
                        volume.VirtualFiler.RootStorage = null;
                    }
                    volume.VirtualFiler = null;
                }
            } else if (droppedItem is VirtualFiler) {
                VirtualFiler vfiler = droppedItem as VirtualFiler;
                if (IsDraggedVolumePartOfTheSameController(volume, vfiler.Controller)) {
                    // The first case accepts exactly one mapped qtree when the target filer
                    // already holds a qtree of this volume. The second case accepts a volume with
                    // no mapped qtrees.
                    if ((vfilers.Count() == 1 && vfiler.Qtrees.Where(qtree => qtree.Volume == volume).Count() > 0)
                        || (vfilers.Count() == 0 && vfiler.Qtrees.Count >= 0)) {
                            volume.VirtualFiler = vfiler;
                            // Once per qtree of the target filer, this yields all of this volume's
                            // qtrees and clears their filer. With no qtrees on the filer, nothing
                            // is cleared.
                            vfiler.Qtrees
                                .SelectMany(q => volume.Qtrees)
                                .ToList()
                                .ForEach(qtree => qtree.VirtualFiler = null);
                    }
                }
            }
        }

        private void MapQtreeToVFiler(Qtree qtree, Object droppedItem) {
            // Qtree mapping is blocked while the whole volume is mapped to a filer.
            if (qtree.Volume.VirtualFiler == null) {
                if (droppedItem is VirtualFiler) {
                    VirtualFiler virtualFiler = droppedItem as VirtualFiler;
                    if (IsDraggedQtreePartOfTheSameController(qtree, virtualFiler.Controller) && !virtualFiler.Qtrees.Contains(qtree)) {
                        qtree.VirtualFiler = virtualFiler;
                    } 
                } else if (droppedItem is VFilerZeroRepresentative) {
                    VFilerZeroRepresentative vfiler0 = droppedItem as VFilerZeroRepresentative;
                    // The qtree's filer is cleared only if vFiler zero lists the qtree's volume.
                    if (IsDraggedQtreePartOfTheSameController(qtree, vfiler0.Controller) && vfiler0.Volumes.Contains(qtree.Volume)) {
                        if (qtree.VirtualFiler != null && qtree.VirtualFiler.RootStorage == qtree) {
                            qtree.VirtualFiler.RootStorage = null;
                        }
                        qtree.VirtualFiler = null;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the == operator between the aggregate's controller and the target.
        /// </summary>
        private bool IsDraggedVolumePartOfTheSameController(Volume volume, Controller controller) {
            return volume.Aggregate.Controller == controller;
        }
        private bool IsDraggedQtreePartOfTheSameController(Qtree qtree, Controller controller) {
            return qtree.Volume.Aggregate.Controller == controller;
        }
    }
}
