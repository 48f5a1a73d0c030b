/*
 * Extension methods that give the source or destination path string for replication commands. A
 * SnapMirror of type VSM is written as the controller name, a colon and the relative path. Every
 * other relationship, including a non-VSM SnapMirror, uses the endpoint's FullPath.
 */
using GaldaLor.Synergy.Model.Things;
namespace GaldaLor.Synergy.Reports.CLIOutput
{
	public static class DetermineSourceDestPathForSnapMirrorCommand
	{
		public static string GetSourcePathForSnapMirrorCommand(this SnapshotReplicationRelationship snapMirror)
		{
		  // The type test runs before the cast, so the cast only happens on a SnapMirror.
		  if((snapMirror is SnapMirror) && ((SnapMirror)snapMirror).Type == SnapMirror.SnapMirrorType.VSM)
		    return string.Format("{0}:{1}", snapMirror.Source.Controller.Name, snapMirror.Source.RelativePath);

		    return snapMirror.Source.FullPath;
		}

		public static string GetDestPathForSnapMirrorCommand(this SnapshotReplicationRelationship snapMirror)
		{
			if ((snapMirror is SnapMirror) && ((SnapMirror)snapMirror).Type == SnapMirror.SnapMirrorType.VSM)
				return string.Format("{0}:{1}", snapMirror.Destination.Controller.Name, snapMirror.Destination.RelativePath);

			return snapMirror.Destination.FullPath;
		}
	}
}
