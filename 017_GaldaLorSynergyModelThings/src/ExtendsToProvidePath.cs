/*
 * Builds path strings for volumes and for children such as qtrees, shares and exports. A short
 * path starts with the volume's junction path when IsCMode holds, or with /vol/ plus its relative
 * path otherwise, and then appends the qtree and the object's own segment. For CIFS shares and NFS
 * exports the full path is this short form; other objects prefix their parent's FullPath instead.
 */
namespace GaldaLor.Synergy.Model.Things
{
  public static class ExtendsToProvidePath
  {
    static string GetAbbreviatedVolumePath(this Volume t)
    {
      // When IsCMode holds, the junction path is used as it stands; otherwise a volume with
      // RelativePath vol1 gives /vol/vol1.
      if (ExtendsToProvidePath.IsCMode(t))
      {
        return t.JunctionPath;
      }

      return string.Format("/vol/{0}", t == null ? string.Empty : t.RelativePath);
    }

    public static bool IsCMode(Volume t)
    {
      return t is InfiniteVolume || (t != null && t.Aggregate != null && t.Aggregate.Controller != null && t.Aggregate.Controller.StorageSystem != null && t.Aggregate.Controller.StorageSystem.IsCMode);
    }

    /// <summary>
    /// With a controller named c1 and RelativePath vol1 this gives c1:/vol/vol1; with no aggregate
    /// or controller it gives /vol/vol1.
    /// </summary>
    public static string GetFullPath(this Volume t)
    {
      var volumeLeafPath = string.Format("/vol/{0}", t.RelativePath);

      if (t.Aggregate != null)
      {
        if (t.Aggregate.Controller != null)
        {
          return string.Format("{0}:{1}", t.Aggregate.Controller.Name, volumeLeafPath);
        }
      }

      return volumeLeafPath;
    }

    public static string GetAbbreviatedFullPath(this IHavePath t)
    {
      string path;

      // PathParent must be a Qtree or a Volume, because any other type fails the cast in the else
      // branch.
      var qtree = t.PathParent as Qtree;
      if (qtree != null)
      {
        var parentVolume = qtree.Volume;
        path = CombinePath(parentVolume.GetAbbreviatedVolumePath(), qtree.RelativePath);
      }
      else
      {
        path = ((Volume)t.PathParent).GetAbbreviatedVolumePath();
      }

      return CombinePath(path, t.RelativePath);
    }

    public static string GetFullPath(this IHavePath t)
    {
      if (t is CIFSShare || t is NFSExport)
      {
        return t.GetAbbreviatedFullPath();
      }

      var parentPath = t.PathParent != null ? t.PathParent.FullPath : string.Empty;
      return ExtendsToProvidePath.CombinePath(parentPath, t.RelativePath);
    }

    /// <summary>
    /// An empty or null segment adds nothing, so /vol/vol1 with q1 gives /vol/vol1/q1, and with no
    /// segment it stays /vol/vol1.
    /// </summary>
    private static string CombinePath(string parentPath, string relativePath)
    {
      if (!string.IsNullOrEmpty(relativePath))
      {
        return string.Format("{0}/{1}", parentPath, relativePath);
      }

      return parentPath;
    }
  }
}
