using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Asup.Parsing.Expressions;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
    /// <summary>
    /// Each configuration line starts a new current LUN. The detail lines that follow apply to that
    /// LUN until the next configuration line arrives.
    /// </summary>
    public class ParseLunConfigurationToSM : ParseAsupSectionsToSM
    {
        private Lun currentLun;
        private Dictionary<string, Qtree> qtreeCache;
        private Dictionary<string, Volume> volumeCache;
        private Dictionary<string, IGroup> igroupCache;

        public ParseLunConfigurationToSM(AsupToSMParser parser, string lunConfiguration)
            : base(parser, lunConfiguration)
        {
            NextLineHandler = HandleAllLines;
        }


        /// <summary>
        /// A configuration line is never also parsed as a detail line.
        /// </summary>
        private void HandleAllLines(string line)
        {
            if (line == null)
                return;

            if(!FoundAndHandledInitialLunConfigurationLine(line))
                FindAndHandleExtraInformation(line);
        }

        /// <summary>
        /// Lun configuration info is delivered in a specific format that can be traced in by the LookForLunConfiguraiton
        /// expression. Therefore if the line matches this expression it contains the primary information about a Lun.
        /// Most elements not in the Lun configuration are delivered after it, but in the same section, in a separate line.
        /// For example, most section fields are space reservation, and igroup mapping.
        /// </summary>
        /// <param name="line"></param>
        private bool FoundAndHandledInitialLunConfigurationLine(string line)
        {
            var match = LunConfiguration.LookForLunConfiguration.Match(line);

            if(match.Success)
                ExtractLunConfiguration(match);

            return match.Success;
        }

		private void ExtractLunConfiguration(Match match)
		{
            Func<string, string> group = 
                (groupName) => match.Groups[groupName].Value.Trim();

			Lun lun = new Lun();
			lun.Model = ScenarioModel;
            lun.RelativePath = group("lun");

            var volumeName = group("vol");
            var qtreeName = group("qtree");

            if(qtreeName.Length > 0)
                lun.Qtree = FindQtreeOwnedByOurController(volumeName, qtreeName);

            lun.Volume = ParserHelper.FindVolumeOwnedByController(SendingController.ImportedSystemID, volumeName);
            // The size must be a plain integer byte count, or Convert throws.
            lun.Size_Bytes = Convert.ToInt64(group("size"));
            currentLun = lun;
		}


        /// <summary>
        /// Lun Details that do not fit into the standard expression.
        /// </summary>
        /// <param name="line"></param>
        private void FindAndHandleExtraInformation(string line)
        {
            var match = LunConfiguration.LookForLunConfigurationDetails.Match(line);

            if(!match.Success)
                return;

            Func<string, string> group = (name)
                =>  match.Groups[name].Value.Trim();

            SetLunSpaceReservationIfFound(group("spaceRes"));
            SetLunMultiprotocolTypeIfFound(group("multiprotocolType"));
            SetLunMappingIfFound(group("igroup_mapping"));
        }

		private void SetLunSpaceReservationIfFound(string value)
		{
            if (string.IsNullOrEmpty(value))
                return;

            if (currentLun == null)
                return;
            
            // Any value other than "enabled", including unknown text, turns space reservation off.
            switch(value)
        	{
        		case "enabled":
        			currentLun.SpaceReservationIsEnabled = true;
        			break;
        		case "disabled":
        			currentLun.SpaceReservationIsEnabled = false;
        			break;
        		default:
        			currentLun.SpaceReservationIsEnabled = false;
        			break;
        	}
		}

		private void SetLunMultiprotocolTypeIfFound(string value)
		{
            if (string.IsNullOrEmpty(value))
                return;

            if (currentLun == null)
                return;

			currentLun.OSType = value;
		}

		private void SetLunMappingIfFound(string value)
		{
            if (string.IsNullOrEmpty(value))
                return;

            if (currentLun == null)
                return;

			// The value holds several mappings. Each one must split into exactly two parts, the
			// igroup name and the LUN ID. Anything else is skipped.
			var mappings = LunConfiguration.LUNMappingsLineSplitter.Split(value);
            string[] splitMapping;

            foreach (var mapping in mappings)
            {
				splitMapping = LunConfiguration.LUNGroupMappingLineSplitter.Split(mapping);

                if (splitMapping.Length == 2)
                    AddLunMapping(splitMapping[0], splitMapping[1]);
            }
		}

        /// <summary>
        /// Assumes that opening the line containing this information has already occurred.
        /// </summary>
        /// <param name="igroupName"></param>
        private void AddLunMapping(string igroupName, string address)
        {
            // Mappings to igroups not found on the sending controller are silently dropped.
            IGroup igroup = FindIGroupOwnedByOurController(igroupName);

            if (igroup == null)
                return;

            LunMapping map = new LunMapping();
            map.Model = ScenarioModel;
            map.Lun = currentLun;
            map.IGroup = igroup;

            int added;

            // A non-numeric address leaves the mapping in place but keeps the default Address.
            if (Int32.TryParse(address, out added))
                map.Address = added;
        }
        
        /// <summary>
        /// The asup does not contain identifiers like uuids that we can use to capture relational pathing. 
        /// This info can only be found in a system-of-systems logical asup.
        /// To fully capture physical object descriptions, the only option presently is to
        /// cache additional asup sections that can serve as reference and applying it within the context of the 
        /// sending controller.
        /// </summary>
        private void InitializeQtreeCacheIfRequired()
        {
            if (qtreeCache != null)
                return;
            else
                qtreeCache = new Dictionary<string, Qtree>();

            // Qtrees on volumes without an aggregate are left out. The cache is built once, so
            // qtrees added after the first lookup are not seen.
            var qtrees = ScenarioModel.OfType<Qtree>().Where(q => q.Volume.Aggregate != null && q.Volume.Aggregate.Controller.ImportedSystemID.Equals(SendingController.ImportedSystemID));

            foreach (var qtree in qtrees)
            {
                string key = string.Format("{0}/{1}", qtree.Volume.Name, qtree.Name);
                // The key is "volume/qtree", for example "vol1/q1". It must match the format used
                // in FindQtreeOwnedByOurController. For a duplicate key, the last qtree wins.
                qtreeCache[key] = qtree;
            }
        }

        private void InitializeVolumeCacheIfRequired()
        {
            if (volumeCache != null)
                return;
            else
                volumeCache = new Dictionary<string, Volume>();


            // The cache is keyed by volume name. A later volume with the same name replaces the
            // earlier one.
            foreach (var volume in SendingController.Volumes)
                volumeCache[volume.Name] = volume;
        }
        
        /// <summary>
        /// The qtree owned by this controller is one with the volume and qtree names passed in, on a volume whose aggregate belongs to the sending controller.
        /// </summary>
        private Qtree FindQtreeOwnedByOurController(string volName, string qtreeName)
        {
            InitializeQtreeCacheIfRequired();

            string key = string.Format("{0}/{1}", volName, qtreeName);

            if (qtreeCache.ContainsKey(key))
                return qtreeCache[key];

            return null;
        }

        /// <summary>
        /// The igroup owned by this controller is one with the name passed into the expression, and whose system ID matches that of the sending controller.
        /// </summary>
        private IGroup FindIGroupOwnedByOurController(string name)
        {
            InitializeIGroupCacheIfRequired();

            if (igroupCache.ContainsKey(name))
                return igroupCache[name];

            return null;
        }

        private void InitializeIGroupCacheIfRequired()
        {
            if (igroupCache != null)
                return;
            else
                igroupCache = new Dictionary<string, IGroup>();

            // The cache is built on first use. Igroups added to the controller afterwards will not
            // be found.
            foreach (var igroup in SendingController.IGroups)
                igroupCache[igroup.Name] = igroup;
        }
    }
}
