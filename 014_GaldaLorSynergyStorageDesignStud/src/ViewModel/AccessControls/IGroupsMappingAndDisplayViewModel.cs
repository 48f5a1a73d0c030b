/*
 * Backs the iGroup editor: it exposes the scenario's hosts and controllers to the tree, tracks the
 * selected node, and builds an IGroupDetailsViewModel whenever that node is an IGroup. Commands
 * created in the constructor route menu and drag-drop actions to private handlers. Adding selects
 * the new group, and deleting clears the selection if that group was selected. Drops go to an
 * InitiatorMover that shares the same model.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View.AccessControls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
	[AutoNotifyPropertyChanged]
	public class IGroupsMappingAndDisplayViewModel : EditorViewModelBase
	{
		readonly ScenarioModel model;
		readonly InitiatorMover mover;
		object selectedItem;

		public IGroupsMappingAndDisplayViewModel( ScenarioModel model, InitiatorMover mover = null )
		{
			ObjectTitle = "iGroup Details";
			this.model  = model;
			// Without an injected mover, one is built on this same model, so drops change the
			// scenario this view shows.
			this.mover  = mover ?? new InitiatorMover( model );

			AttachCommands();
		}


		public override System.Windows.Controls.UserControl CreateView()
		{
			return new IGroupsMappingAndDisplayView();
		}


		public IGroupDetailsViewModel IGroupDetailsViewModel
		{
			get; private set;
		}

		public IEnumerable<Host> Hosts
		{
			get
			{
				return model.Hosts;
			}
		}

		public IEnumerable<Controller> Controllers
		{
			get
			{
				// Flattens the controllers of every storage system and is re-evaluated on each
				// read, so it follows later changes to the model.
				return model.StorageSystems.SelectMany( system => system.Controllers );
			}
		}


		[AlsoNotifyForDerivedProperties( "IsController", "ShowWelcomeView" )]
		public object SelectedItem
		{
			get
			{
				return selectedItem;
			}

			set
			{
				// Details are rebuilt on every set and are null for anything but an IGroup. For
				// example, selecting a Controller gives null details, IsController true and a
				// visible welcome view.
				this.IGroupDetailsViewModel = value is IGroup ? new IGroupDetailsViewModel( value as IGroup ) : null;

				// Don't set the null SelectedItem to these objects as the tree navigation will break.
				if( value != null )
				{
					this.selectedItem = value;
				}

				// Raised by hand: the unwoven aspects announce neither the details nor the derived flags.
				OnPropertyChanged( "SelectedItem" );
				OnPropertyChanged( "IGroupDetailsViewModel" );
				OnPropertyChanged( "IsController" );
				OnPropertyChanged( "ShowWelcomeView" );
			}
		}

		public bool IsController
		{
			get
			{
				return SelectedItem is Controller;
			}
		}

		public Visibility ShowWelcomeView
		{
			get
			{
				// Shows whenever no iGroup details exist, including after SelectedItem was set to
				// null but kept its previous value.
				if( IGroupDetailsViewModel != null )
				{
					return Visibility.Collapsed;
				}
				else
				{
					return Visibility.Visible;
				}
			}
		}


		public ComposableCommand AddIGroupCommand { get; private set; }

		public ComposableCommand DeleteIGroupCommand { get; private set; }

		public ComposableCommand UnMapInitiatorCommand { get; private set; }

		public ComposableCommand DragCommand { get; private set; }

		public ComposableCommand DropCommand { get; private set; }


		/// <summary>
		/// Constructs the commands that are the targets for the menu items and context menu items.
		/// </summary>
		void AttachCommands()
		{
			AddIGroupCommand     = new ComposableCommand( param => AddIGroup( param ) );
			DeleteIGroupCommand  = new ComposableCommand( param => DeleteIGroup( param ) );
			UnMapInitiatorCommand = new ComposableCommand( param => UnMapInitiator( param ) );
			DropCommand          = new ComposableCommand( param => Drop( param ) );
			DragCommand          = new ComposableCommand( param => Drag( param ) );
		}

		void AddIGroup( object parameter )
		{
			// New groups default to "fcp" and solaris, with a name derived from the model.
			// Controller stays null when the parameter is not a Controller.
			var iGroup = new IGroup
			{
				Name     = DetermineNewIGroupName.DetermineIGroupName( model ),
				Protocol = "fcp",
				OSType   = IGroupOSTypes.solaris.ToString(),
				Controller = parameter as Controller,
				Model = this.model,
			};
			// Going through the property instead of the field builds the details editor for the
			// new group and raises the change notifications.
			SelectedItem   = iGroup;
		}

		void DeleteIGroup( object parameter )
		{
			var iGroup = parameter as IGroup;
			iGroup.Delete();
			// Uses a reference comparison; clearing the selection drops the details, so the
			// welcome view shows again.
			if( SelectedItem == iGroup )
			{
				SelectedItem = null;
			}
		}

		void UnMapInitiator( object parameter )
		{
			var iGroupMemberProxy = parameter as IGroupMemberProxy;
			// Unmapping removes the proxy's address from the member list of the group the proxy
			// belongs to.
			iGroupMemberProxy.IGroup.Members.Remove( iGroupMemberProxy.Address );
		}

		void Drag( object parameter )
		{
		}

		void Drop( object parameter )
		{
			var param = parameter as DragDropParameter;
			var selectedItems = param.DraggedItem as IEnumerable<object>;
			// The mover is only asked to move while the drag reports DropPossible; the callback
			// lets it switch the status to DropImpossible.
			if (param.DragStatus == Telerik.Windows.Controls.DragDrop.DragStatus.DropPossible)
			{
				mover.AttemptMove(selectedItems, param.DroppedItem,
					() => { param.DragStatus = Telerik.Windows.Controls.DragDrop.DragStatus.DropImpossible; });
			}
		}
	}
}
