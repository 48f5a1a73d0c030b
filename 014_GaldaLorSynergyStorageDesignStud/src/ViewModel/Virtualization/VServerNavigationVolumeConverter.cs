/*
 * Decides which volumes appear beneath a volume or qtree node in the VServer tree by comparing
 * junction paths. Convert takes each bound qtree collection and, for each bound Volume that has a
 * VServer, that VServer's filtered volumes, then merges them into one CompositeCollection and
 * returns a view over it. FilterVolumes places a volume under a parent when it is a direct child
 * of the parent's path, or when the parent is its closest ancestor by path. IsClosestFoster and
 * MatchingCompetitors find that ancestor by testing every other volume and qtree path in the same
 * VServer.
 */
using System;
using System.Windows.Data;
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.GlobalNamespace;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    public class VServerNavigationVolumeConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            CompositeCollection volumeQtreeCollection = new CompositeCollection();
            foreach (var value in values)
            {
                ReadOnlyNotifiableCollection<Qtree> qtreeOrInAllVServer = value as ReadOnlyNotifiableCollection<Qtree>;
                Volume theVolumeItself = value as Volume;
                if (qtreeOrInAllVServer !=null)
                    volumeQtreeCollection.Add(new CollectionContainer { Collection = qtreeOrInAllVServer });
                else if (theVolumeItself !=null && theVolumeItself.VServer !=null)
                {
                    var volumes = theVolumeItself.VServer.Volumes.DeriveIndex<Volume>(v => !v.IsInfiniVolConstituent 
                        && FilterVolumes(v, theVolumeItself), this);
                    volumeQtreeCollection.Add(new CollectionContainer { Collection = volumes });
                } 
            }
            var rslt = new CollectionViewSource { Source = volumeQtreeCollection };

            return rslt.View; 
        }

        public static bool FilterVolumes(Volume v, BelongsToScenario parentContestant)
        {
            // A volume without a junction path is shown only under a parent whose path is exactly
            // "/".
            if (v.JunctionPath == null)
                return "/".Equals(GetJunctionPath(parentContestant));
            else {
                return IsDirectDescendent(v, parentContestant) || IsClosestFoster(v, parentContestant);
            }
        }

        public static bool FilterUnAssignedVolumes(Volume volume)
        {
            return IsClosestFoster(volume, null);
        }

        private static string GetJunctionPath(BelongsToScenario o)
        {
            if (o is Volume)
                return ((Volume)o).JunctionPath;
            if (o is Qtree) {
                var qtree = (Qtree)o;
                var volume = qtree.Volume;
                if (volume == null) return null;
                // A qtree's path is its volume's path plus its own name; for example, volume "/a"
                // and qtree "q" give "/a/q".
                return string.Format("{0}/{1}", volume.JunctionPath, qtree.Name);
            }
            throw new ArgumentException("argument must be Volume or Qtree", "o");
        }

        private static bool IsDirectDescendent(Volume volume, BelongsToScenario parentContestant)
        {
            // The pattern is anchored at both ends. If the trimmed parent path is "a", then "/a/b"
            // and "/a/b/" match but "/a/b/c" does not. Regex.Escape keeps characters in the path
            // literal.
            var pattern = string.Format(@"^/+{0}/[A-Za-z0-9]+/*$", Regex.Escape(GlobalNamespace.PathTreeNode.TrimPath(GetJunctionPath(parentContestant)) ?? string.Empty));
            return Regex.IsMatch(volume.JunctionPath, pattern);
        }

        private static bool IsClosestFoster(Volume volume, BelongsToScenario contestant)
        {
            var parentJunctionPath = contestant != null ? GetJunctionPath(contestant) : null;
            var fosterPattern = "/".Equals(parentJunctionPath) ? "^/[A-Za-z0-9]+" : string.Format(@"^/+{0}/[A-Za-z0-9]+", Regex.Escape(GlobalNamespace.PathTreeNode.TrimPath(parentJunctionPath) ?? string.Empty));
            if (!Regex.IsMatch(volume.JunctionPath, fosterPattern)) return false; 

            // The candidates are every other volume in the VServer and every qtree of all its
            // volumes. When the parent lives in the same VServer it is among them, which is why
            // the length test below uses >=.
            var competitors = volume.VServer.Volumes.Where(v => v !=volume).Concat<BelongsToScenario>(volume.VServer.Volumes.SelectMany(v => v.Qtrees));
            var matchedPath = MatchingCompetitors(volume.JunctionPath, competitors);
            if (matchedPath.Any())
                return parentJunctionPath != null ? parentJunctionPath.Length >= matchedPath.Max(m => m.Length) : false;
            return true;
        }

        private static IEnumerable<string> MatchingCompetitors(string junctionPath, IEnumerable<BelongsToScenario> competitors)
        {
            return competitors.Select(c => GetJunctionPath(c)).Where(p => Regex.IsMatch(junctionPath, string.Format(@"^/+{0}/[A-Za-z0-9]+", Regex.Escape(GlobalNamespace.PathTreeNode.TrimPath(p) ?? string.Empty), RegexOptions.None)));
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
