/*
 * Keeps a running count of messages per Message.Level and raises change notifications whenever a
 * count moves. Every level starts at zero; Add and Remove change the count for the message's
 * WarningLevel by one. Each change raises PropertyChanged for the indexer entry and a Reset
 * CollectionChanged, both posted through the dispatcher of the thread that built the summary.
 * Counts can be read by level name through the indexer, or enumerated as level/count pairs.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Threading;
using SummarizeMessagesContract = GaldaLor.Synergy.Model.Validation.ISummarizeMessages;

namespace GaldaLor.Synergy.Model.Validation
{
	public class MessageSummary :
		SummarizeMessagesContract,
		INotifyPropertyChanged,
		INotifyCollectionChanged,
		IEnumerable<KeyValuePair<Message.Level, int>>
	{
		public event NotifyCollectionChangedEventHandler CollectionChanged;
		public event PropertyChangedEventHandler PropertyChanged;

		private readonly Dispatcher creatingDispatcher;
		private readonly Dictionary<Message.Level, int> summary;
		private readonly Dictionary<string, Message.Level> levelMap;

		public MessageSummary()
		{
			// Captured here so that events raised from any thread are queued with BeginInvoke onto
			// the constructing thread and run there later, not inside Add or Remove.
			creatingDispatcher = Dispatcher.CurrentDispatcher;

			summary = new Dictionary<Message.Level, int>();
			SetSummaryToZeroes();

			// Maps each level's enum name back to its value so the string indexer can find the
			// count.
			levelMap = System.Enum.GetValues(typeof(Message.Level)).
				Cast<Message.Level>().
				ToDictionary(GetLevelName);
		}

		public int this[string level]
		{
			get
			{
				// For example, this["Warning"] goes through levelMap to Level.Warning and returns
				// its count; a name that is not a level throws KeyNotFoundException.
				return summary[levelMap[level]];
			}
		}

		public void Add(Message message)
		{
			AdjustSummary( message.WarningLevel, count => count + 1 );
		}

		public void Remove(Message message)
		{
			AdjustSummary( message.WarningLevel, count => count - 1 );
		}

		private void AdjustSummary( Message.Level level, System.Func<int, int> adjustment )
		{
			// The counter is not checked against the message's earlier state; Remove simply
			// subtracts one from the current total.
			var oldLevelTotal = summary[ level ];
			var newLevelTotal = adjustment( oldLevelTotal );

			summary[ level ] = newLevelTotal;

			AnnounceSummaryChange( level );
		}

		private void AnnounceSummaryChange( Message.Level level )
		{
			OnPropertyChanged( level );
			OnCollectionChanged();
		}

		private void SetSummaryToZeroes()
		{
			foreach( var level in System.Enum.GetValues( typeof( Message.Level ) ).Cast<Message.Level>() )
			{
				summary[ level ] = 0;
			}
		}

		protected virtual void OnPropertyChanged( Message.Level level )
		{
			if( PropertyChanged != null )
			{
				// The property name carries the level name, e.g. "Item[Error]", so listeners can
				// tell which indexer entry changed.
				var property = string.Format( "Item[{0}]", GetLevelName( level ) );
				var eventArgs = new PropertyChangedEventArgs( property );
				creatingDispatcher.BeginInvoke( PropertyChanged, this, eventArgs );
			}
		}

		protected virtual void OnCollectionChanged()
		{
			if( CollectionChanged != null )
			{
				// Reset is used because a count changed in place; no entry was added or removed.
				var eventArgs = new NotifyCollectionChangedEventArgs( NotifyCollectionChangedAction.Reset );
				creatingDispatcher.BeginInvoke( CollectionChanged, this, eventArgs );
			}
		}

		private static string GetLevelName(Message.Level level)
		{
			return System.Enum.GetName(typeof(Message.Level), level);
		}

		IEnumerator<KeyValuePair<Message.Level, int>> IEnumerable<KeyValuePair<Message.Level, int>>.GetEnumerator()
		{
			// The enumerator reads the live dictionary, so it reflects counts as they are while it
			// is being walked.
			return summary.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return ( ( IEnumerable ) summary ).GetEnumerator();
		}
	}
}
