using GaldaLor.Synergy.Model.Things;
using System;

namespace GaldaLor.Synergy.Model.Things
{
	/// <summary>
	/// Provides extended methods to determine provided an object,
	/// the fully qualified path
	/// </summary>
	public static class ExtendsToProvidePath
	{
		#region Private Methods

		/// <summary>
		/// Determines the abbreviated path of a volume
		/// </summary>
		/// <param name="t">The volume to provide the full path</param>
		/// <returns>A string representation of a volume path without the controller</returns>
		private static string GetAbbreviatedVolumePath(this Volume t)
		{
			if (IsCMode(t))
			{
				// In C-Mode the junction path is returned as it stands, and it may be null.
				return t.JunctionPath;
			}
			else
			{
                // For 7-Mode a missing volume or relative path yields "/vol/".
                return string.Format("/vol/{0}", t?.RelativePath ?? string.Empty);
			}
		}

        public static bool IsCMode(Volume t)
        {
            // An infinite volume always counts as C-Mode; any missing link in the chain up to the
            // storage system counts as not C-Mode.
            return t is InfiniteVolume || (t?.Aggregate?.Controller?.StorageSystem?.IsCMode ?? false);
        }
		#endregion

		#region Public Methods

		/// <summary>
		/// Gets the full path for a volume
		/// </summary>
		/// <param name="t">The volume to provide the full path</param>
		/// <returns>A string representation of a volume path</returns>
		public static string GetFullPath(this Volume t)
		{
			// This ignores C-Mode and junction paths, so it always uses the "/vol/" form, e.g.
			// "ctrl1:/vol/vol0".
			string abbreviatedPath = string.Format("/vol/{0}", t.RelativePath);

			if (t.Aggregate != null && t.Aggregate.Controller != null)
			{
				return string.Format("{0}:{1}", t.Aggregate.Controller.Name, abbreviatedPath);
			}
			else
			{
				return abbreviatedPath;
			}
		}

		/// <summary>
		/// Gets the abbreviated full path for an HasPath.  Abbreviated
		/// means that it does not include the controller.  For cDOT,
		/// this means we don't include the vsatory name
		/// </summary>
		/// <param name="t">The HasPath object to get a path for</param>
		/// <returns>A string representation of the HasPath</returns>
		public static string GetAbbreviatedFullPath(this IHavePath t)
		{
			string parentPath;

			// A parent that is not a qtree is cast to Volume, so any other parent type, or a null
			// one, throws here.
			if (t.PathParent is Qtree)
			{
                Qtree qtree = t.PathParent as Qtree;
				Volume prtVolume = qtree.Volume;
				parentPath = CombinePath(prtVolume.GetAbbreviatedVolumePath(), qtree.RelativePath);
			}
			else
			{
				parentPath = ((Volume)t.PathParent).GetAbbreviatedVolumePath();
			}

			string fullPath = CombinePath(parentPath, t.RelativePath);

			return fullPath;
		}

		/// <summary>
		/// Gets the full path for an HasPath.  
		/// </summary>
		/// <param name="t">The HasPath object to get a path for</param>
		/// <returns>A string representation of the HasPath</returns>
		public static string GetFullPath(this IHavePath t)
		{
			// Shares and exports use the path without the controller, while other objects build on
			// their parent's full path.
			if (t is CIFSShare || t is NFSExport)
			{
				return GetAbbreviatedFullPath(t);
			}
			else
			{
				// With no parent, a relative path "a" becomes "/a".
				string parentPath = t.PathParent != null ? t.PathParent.FullPath : string.Empty;
				string fullPath = CombinePath(parentPath, t.RelativePath);

				return fullPath;
			}
		}

		#endregion

		#region Private Methods

		private static string CombinePath(string parentPath, string relativePath)
		{
			// An empty relative path adds no trailing slash, e.g. ("/vol/v1", "") gives "/vol/v1".
			if (!String.IsNullOrEmpty(relativePath))
			{
				return string.Format("{0}/{1}", parentPath, relativePath);
			}
			else
			{
				return parentPath;
			}
		}

		#endregion
	}
}
