/*
 * Builds the two lists that map a shelf stack either to controller ports or, in a fabric
 * MetroCluster, to switches. The primary list uses the first controller or first switch, and the
 * partner list uses the last. The list properties stay unset until the matching Make method is
 * called, and each call replaces the value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
	[AutoNotifyPropertyChanged]
	public class ShelfMappingViewModel : DiskShelvesViewModelBase
	{
		private StorageSystem storageSystem;
		private Stack stack;
		private IEnumerable<Switch> switches;
		public ShelfMappingViewModel(Stack stack)
			: this(stack.StorageSystem)
		{
			this.stack = stack;
			// The site comes from the stack's first shelf. An empty stack gives a null site, which
			// matches only switches whose Site is null.
			var site = stack.Shelves.Any() ? stack.Shelves.First().Site : null;
			// The query is lazy, so each Any, First, Count or Last call filters
			// storageSystem.Switches again.
			switches = storageSystem.Switches.Where(s => s.Site == site && s.StorageSystem != null);
		}

		/// <summary>
		/// Used alone, this constructor leaves stack and switches null, so in a fabric MetroCluster
		/// neither Make method assigns a list.
		/// </summary>
		public ShelfMappingViewModel(StorageSystem storageSystem)
		{
			this.storageSystem = storageSystem;
			ObjectTitle = "Shelf Mapping Details";
		}

		public override UserControl CreateView()
		{
			return new ShelfMappingView();
		}


		#region UI binding property

		public ShelfMappingViewModel Self
		{
			get { return this; }
		}

		public StackMappingListViewModeBase PrimaryControllerPortsListViewModel { get; private set; }

		public StackMappingListViewModeBase PartnerControllerPortsListViewModel { get; private set; }

		#endregion

		public StackMappingListViewModeBase MakePrimaryControllerPortStackMappingListViewModel()
		{
			if (storageSystem.IsFabricMetroCluster())
			{
				if (switches != null && switches.Any())
				{
					PrimaryControllerPortsListViewModel = new SwitchStackMappingListViewModel(this, switches.First());
				}
			}
			else
			{
				// Enumerable.First throws when the system has no controllers.
				PrimaryControllerPortsListViewModel = new PortStackMappingListViewModel(this, storageSystem.Controllers.First());
			}
			return PrimaryControllerPortsListViewModel;
		}
        
		public StackMappingListViewModeBase MakePartnerControllerPortStackMappingListViewModel()
		{
			if (storageSystem.IsFabricMetroCluster())
			{
				// The partner needs a second switch. With exactly one switch, only the primary
				// list is built and the partner property keeps its earlier value.
				if (switches != null && switches.Count() > 1)
				{
					PartnerControllerPortsListViewModel = new SwitchStackMappingListViewModel(this, switches.Last());
				}
			}
			else
			{
				// A single-controller system gets a null partner list.
				PartnerControllerPortsListViewModel = storageSystem.HasTwoControllers ? 
					new PortStackMappingListViewModel(this, storageSystem.Controllers.Last()) : null;
			}
			return PartnerControllerPortsListViewModel;
		}

		public Visibility PartnerControllerPortsListVisibility
		{
			get
			{
				// This depends only on the controller count, so a fabric MetroCluster with two
				// controllers shows the partner area even when it has no partner switch list.
				if (!storageSystem.HasTwoControllers)
					return Visibility.Collapsed;
				return Visibility.Visible;
			}
		}
	}
}
