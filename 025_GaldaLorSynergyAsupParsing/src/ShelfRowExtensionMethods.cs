using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Model.Portability.PortableModel;

namespace GaldaLor.Synergy.Asup.Parsing
{
    /// <summary>
    /// Extension methods for ShelfRow, which is a generated class
    /// </summary>
    public static class ShelfRowExtensionMethods
    {
        /// <summary>
        /// Initialized the Channel column, assigning it an empty string if it is null
        /// </summary>
        /// <param name="shelfRow">row to analyze</param>
        public static void InitializeImportedChannelColumnIfNecessary( this ShelfRow shelfRow )
        {
            // A null column becomes an empty string, so CommaDelimitedDictionary always gets a
            // string to parse and callers can add keys straight away.
            if ( shelfRow.IsImportedChannelNull() )
                shelfRow.ImportedChannel = string.Empty;
        }

        /// <summary>
        /// Registers a shelf as being connected via a channel to a controller. The controller is assumed to be the one
        /// that is initializing a shelf row, to mimick the controller's behavior and self-analysis.
        /// </summary>
        /// <param name="shelfRow">row to which the data is being assigned (connection info)</param>
        /// <param name="controller">controller on the other end: the row that is building up the model (or knowledge) of the system: the source of the information</param>
        /// <param name="channel">one channel on which the communication occurs</param>
        public static void RegisterChannelForController( this ShelfRow shelfRow, ControllerRow controller, string channel )
        {
            List<string> channels = shelfRow.GetChannelsForController( controller );
            // A channel that is already registered is skipped, so repeated report lines never
            // write duplicates into the pipe-separated list.
            var anyChannelAlreadyPresent = channels.Contains( channel );
            if ( anyChannelAlreadyPresent )
                return;
            // At most two channels are kept for each controller; a third distinct channel is
            // silently dropped and the stored value stays as it was.
            var maxChannelCount = channels.Count() == 2;
            if ( maxChannelCount )
                return;

            channels.Add( channel );
            // The write-back is needed because the list returned by GetChannelsForController is
            // built fresh from the column and is never stored back into the row on its own.
            SetChannelsForController( shelfRow, controller, channels );
        }

        /// <summary>
        /// Given a controller, find all the channels that are connected to that controller as registered in the shelf row
        /// which is represented as system ID / channel pairs separated by a pipe.
        /// </summary>
        /// <param name="shelfRow">row to analyze</param>
        /// <param name="controller">controller whose connection info we want to retrieve</param>
        /// <returns>one or more channels, or the empty list</returns>
        public static List<string> GetChannelsForController( this ShelfRow shelfRow, ControllerRow controller )
        {
            // An empty list comes back rather than null, so callers can call Contains and Add
            // without checking.
            if ( shelfRow.IsImportedChannelNull() ) return new List<string>(); // nothing stored yet

            var channelsDictionary = new CommaDelimitedDictionary( shelfRow.ImportedChannel );
            if ( !channelsDictionary.ContainsKey( controller.ImportedSystemID ) )
                return new List<string>(); // nothing stored for this controller

            // The stored value for a controller is pipe-joined; "0a|0c" splits into the two
            // channels "0a" and "0c".
            return channelsDictionary[ controller.ImportedSystemID ].Split( '|' ).ToList();
        }

        /// <summary>
        /// Set one or more channels that are connected to a controller as registered in the shelf row
        /// which is represented as system ID / channel pairs separated by a pipe.
        /// </summary>
        /// <param name="shelfRow">row to which the data is being assigned (connection info)</param>
        /// <param name="controller">controller on the other end: the row that is building up the model (or knowledge) of the system: the source of the information</param>
        /// <param name="channels">one channel on which the communication occurs</param>
        public static void SetChannelsForController( this ShelfRow shelfRow, ControllerRow controller, IEnumerable<string> channels )
        {
            shelfRow.InitializeImportedChannelColumnIfNecessary();

            var channelsDictionary = new CommaDelimitedDictionary( shelfRow.ImportedChannel );
            // An empty channel sequence joins to an empty string, and the key is still written for
            // the controller.
            var valueToSet = string.Join( "|", channels.ToArray() );
            channelsDictionary[ controller.ImportedSystemID ] = valueToSet;
            // The whole dictionary is serialized again, so entries for other controllers and the
            // EMBEDDED marker are kept.
            shelfRow.ImportedChannel = channelsDictionary.ToString();
        }

        /// <summary>
        /// Query the DataManager using the existing ImportedModelIdentifier and assign ShelfId and DriveSlotCount.
        /// </summary>
        public static void SetShelfIdAndDriveSlotCountFromDM( this ShelfRow shelfRow, DM dataManagerBasics )
        {
            var shelf = dataManagerBasics.Shelf.FindByShelfName( shelfRow.ImportedModelIdentifier );
            // An unknown model identifier leaves DM_ShelfId and DriveSlotCount as they were rather
            // than clearing them.
            if ( shelf != null ) {
                shelfRow.DM_ShelfId = shelf.ShelfId;
                shelfRow.DriveSlotCount = shelf.DriveSlotCount;
            }
        }

        const string EMBEDDED_CONST = "EMBEDDED";
        /// <summary>
        /// Use for embedded shelfs that may contain data about controller channels
        /// </summary>
        public static void RegisterAsInternalShelf( this ShelfRow shelfRow )
        {
            shelfRow.InitializeImportedChannelColumnIfNecessary();

            var channelsDictionary = new CommaDelimitedDictionary( shelfRow.ImportedChannel );
            // The check makes repeated calls idempotent, so the marker is added only once among
            // the controller entries.
            if ( !channelsDictionary.ContainsKey( EMBEDDED_CONST ) )
                channelsDictionary.Add( EMBEDDED_CONST, "true" );

            shelfRow.ImportedChannel = channelsDictionary.ToString();

            // The flag is set on every call, even when the marker was already present in the
            // column.
            shelfRow.IsEmbedded = true;
        }
    }
}
