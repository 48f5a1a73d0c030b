/*
 * Opens an editor on a new VServer for the Cluster passed in, inside an undo group, and gives the
 * details view model the command's UndoProvider. CreateNewVServer asks the cluster for a name and
 * creates the VServer. It then builds the root volume and links the two both ways: the volume
 * points to the VServer, and the VServer's RootVolume points to the volume.
 */
using System.Linq;

using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.Aspects;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using SizeConverter = GaldaLor.Synergy.CommonMath.Units.SizeConverter;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    [UndoRedoSupport]
    public class AddVServerCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            return (Navigator != null
                && parameter is Cluster);
        }

        [UndoRedo]
        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            Cluster cluster = parameter as Cluster;

            Navigator.SwitchToEditorWithNew<VServer, VServerDetailsViewModel>(
                vs => new VServerDetailsViewModel(vs, UndoProvider),
                () => CreateNewVServer(cluster));
        }

        private VServer CreateNewVServer(Cluster cluster)
        {
            string vsName = cluster.DetermineNewVserverName();

            VServer result = new VServer {Cluster = cluster, Name = vsName };
            // The root volume is 1 GiB with unix security style, mounted at the slash and named
            // after the VServer with a _root suffix, so vs1 gives vs1_root. It sits on the first
            // aggregate the new VServer lists, or on none if the list is empty.
            Volume vserverRootVol = new Volume
            {
                Aggregate = (result.GetVServerAggregateList()).FirstOrDefault(),
                VServer = result,
                ProvisionedSize_Bytes = SizeConverter.ConvertSizeToByte(1 , "GiB"),
                Name = string.Format("{0}_root", vsName),
                SecurityStyle = SecurityStyles.unix.ToString(),
                JunctionPath = "/"
            };
            result.RootVolume = vserverRootVol;

            return result;
        }

        protected override string GetOperationDescription(object parameter)
        {
            return "create vServer";
        }
    }
}
