/*
 * Edits one Portset and keeps its port links in line with its type. The constructor subscribes
 * weakly to the portset's "Type" change. When that event arrives and is not ignorable, the
 * portset's LIF and port mappings whose port type conflicts with the new type are deleted as one
 * undo step. ParentLabel and PortsetParents branch on the runtime type of Portset.Controller, and
 * throw for anything other than Controller or VServer, including null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
	[AutoNotifyPropertyChanged]
	public class PortsetDetailsViewModel : EditorViewModelBase, IWeakEventListener
	{
		private readonly ScenarioModel model;

		public PortsetDetailsViewModel(Portset portset, ScenarioModel model)
		{
			ObjectTitle = "Portset Details";
			EditingObject = Portset = portset;
			this.model = model;

			// The weak event manager keeps no strong reference from the portset to this view
			// model, so the subscription does not keep an open editor alive.
			PropertyChangedEventManager.AddListener(Portset, this, "Type");
		}

		public Portset Portset { get; private set; }

		public IEnumerable<StorageSystem> StorageSystems
		{
			get { return model.StorageSystems; }
		}

		public string ParentLabel
		{
			get
			{
				if (Portset.Controller is Controller)
					return "Controller";

				if (Portset.Controller is VServer)
					return "VServer";

				throw new ArgumentOutOfRangeException();
			}
		}

		public IEnumerable<IHavePortset> PortsetParents
		{
			get
			{
				if (Portset.Controller is Controller)
					return StorageSystems.Where(s=>!s.IsCMode).SelectMany(system => system.Controllers);

				if (Portset.Controller is VServer)
					return model.Clusters.SelectMany(c => c.VServers);

				throw new ArgumentOutOfRangeException();
			}
		}

		public override UserControl CreateView()
		{
			return new PortSetDetailsView();
		}

		#region IWeakEventListener Members

		bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			if (!e.EventCanBeIgnored())
			{
				RemovePortsThatUnMatchPortsetType();
			}
			// Returns true for every event, ignored or not, which tells the manager the event was
			// handled.
			return true;
		}

		private void RemovePortsThatUnMatchPortsetType()
		{
			// Every deletion between this call and EndUndoGroup becomes a single undo entry, so
			// one undo restores all removed links together.
			model.UndoProvider.BeginUndoGroup("Remove ports that unmatch portset type");

			if (Portset.Type == PortsetType.FCP)
			{
				// ToList copies the matches first, because Delete changes LifMappings and
				// PortMappings while they are being walked. FC sets drop iSCSI ports and iSCSI sets
				// drop FC ports. Other types keep every link.
				Portset.LifMappings.Where(l => l.Lif.Port.Type.HasFlag(PortType.ISCSI))
					.ToList()
					.ForEach((LIFBelongsToPortset lifMapping) => lifMapping.Delete());
				// HasFlag also matches ports that carry several type flags, so a port typed
				// ISCSI|FibreChannel is dropped from an FCP set and also from an iSCSI set.
				Portset.PortMappings.Where(p => p.Port.Type.HasFlag(PortType.ISCSI))
					.ToList()
					.ForEach((PortBelongsToPortset portMapping) => portMapping.Delete());
			}
			else if (Portset.Type == PortsetType.iSCSI)
			{
				Portset.LifMappings.Where(l => l.Lif.Port.Type.HasFlag(PortType.FibreChannel))
					.ToList()
					.ForEach((LIFBelongsToPortset lifMapping) => lifMapping.Delete());
				Portset.PortMappings.Where(p => p.Port.Type.HasFlag(PortType.FibreChannel))
					.ToList()
					.ForEach((PortBelongsToPortset portMapping) => portMapping.Delete());
			}

			model.UndoProvider.EndUndoGroup();
		}

		#endregion
	}
}
