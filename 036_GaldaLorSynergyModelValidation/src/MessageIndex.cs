/*
 * Indexes validation messages by every object they target, so the messages for one model object or
 * one of its properties can be looked up directly. Add files a message under each target object's
 * bucket and Remove takes it out again, dropping buckets that become empty. The class is also the
 * dictionary's key comparer, so buckets are keyed by object identity rather than by Equals.
 * GetMessagesFor reads a bucket and, when a property name is given, keeps only the messages whose
 * AppliesTo accepts that object and property.
 */
using GaldaLor.Synergy.Model.Things;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.Model.Validation
{
	public class MessageIndex : IGetValidationMessages, IEqualityComparer<object>
	{
		public MessageIndex()
		{
			// Passing this as the comparer means two distinct model objects that are Equal still
			// get separate buckets.
			messagesByTargetObject = new Dictionary<object, HashSet<Message>>(this);
		}

		public void Add( Message message )
		{
			ForEachMessageTargetObject( message, target => Add( message, target ) );
		}

		public void Remove( Message message )
		{
			ForEachMessageTargetObject( message, target => Remove( message, target ) );
		}

		public MessageCollection GetMessagesFor(object member, string propertyName)
		{
			var result = GetRawMessagesFor(member, propertyName).ToList();
			// An empty result gives null rather than an empty MessageCollection, so callers must
			// test for null.
			return (result.Count == 0) ? null : new MessageCollection(result);
		}

		private IEnumerable<Message> GetRawMessagesFor(object member, string propertyName)
		{
			// A null property name returns every message filed under the object, with no AppliesTo
			// filtering.
			return (propertyName == null)
				? GetRawMessagesFor(member)
				: GetRawMessagesFor(member).Where(m => m.AppliesTo(member, propertyName));
		}

		private IEnumerable<Message> GetRawMessagesFor(object member)
		{
			return 
				(!messagesByTargetObject.ContainsKey(member))
				? Enumerable.Empty<Message>()
				: messagesByTargetObject[member];
		}

		private void Add( Message message, object target )
		{
			var messageBucket = GetOrCreateMessageBucketForTarget( target );
			messageBucket.Add( message );
		}

		private void Remove( Message message, object target )
		{
			// Removing a message from a target with no bucket creates an empty bucket and then
			// destroys it straight away, leaving the index unchanged.
			var messageBucket = GetOrCreateMessageBucketForTarget( target );
			messageBucket.Remove( message );

			// Dropping empty buckets keeps ContainsKey in GetRawMessagesFor meaning "has at least
			// one message".
			if( messageBucket.Count == 0 )
			{
				DestroyMessageBucketForTarget( target );
			}
		}

		static void ForEachMessageTargetObject( Message message, System.Action<object> action )
		{
			// A message naming the same object twice gets one bucket entry, because each bucket is
			// a HashSet.
			message.
				Targets.
				Select( t => t.TargetObject ).
				ToList().
				ForEach( action );
		}

		private HashSet<Message> GetOrCreateMessageBucketForTarget( object target )
		{
			if( !messagesByTargetObject.ContainsKey( target ) )
			{
				messagesByTargetObject[ target ] = new HashSet<Message>(); 
			}

			return messagesByTargetObject[ target ];
		}

		private void DestroyMessageBucketForTarget( object target )
		{
			messagesByTargetObject.Remove( target );
		}

		bool IEqualityComparer<object>.Equals( object x, object y )
		{
			return ReferenceEquals( x, y );
		}

		int IEqualityComparer<object>.GetHashCode( object obj )
		{
			return RuntimeHelpers.GetHashCode( obj );
		}

		/// <summary>
		/// Each key is a target object; its value holds every message that lists that object among
		/// its targets.
		/// </summary>
		private readonly Dictionary<object, HashSet<Message>> messagesByTargetObject;
	}
}
