/*
 * Base validator that turns one model part into a list of messages. GetMessages resets per-call
 * state (message list, target collector, current object), runs FetchBeforeValidation, runs
 * Validate only if no message exists yet, and declares success only if there is still none. Any
 * exception becomes a single Fatal message naming the validator and the exception. Add and
 * AddMessage build messages whose targets are either the explicit object/property given or every
 * target the collector recorded while values were read. The state lives in fields and is replaced
 * on each call.
 */
using GaldaLor.Synergy.Core.ViewModelSupport;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.Interfaces;
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Model.Validation
{
	public abstract class Validates : IValidate
	{
		private readonly Lazy<string> ourTypeNameInWords;


		public Validates()
		{
			// The method group resolves to the four-argument AddMessage overload, since that is
			// the one matching the helper's delegate type.
			Add = new AddHelper( AddMessage );

			// Deferred because GetType returns the concrete subclass, whose name is converted once
			// and reused.
			ourTypeNameInWords = new Lazy<string>( () => GetOurTypeNameAsWords() );
		}

		public IEnumerable<Message> GetMessages( object part )
		{
			// A new list each call leaves the list returned by an earlier call untouched.
			messages = new List<Message>();
			targets = new MessageTargetCollector();
			currentObject = part;

			try
			{
				FetchBeforeValidation();
				// A debug message added by FetchOrDebug inside FetchBeforeValidation is enough to
				// skip Validate.
				if( !HasMessages ) Validate( part );
				if( !HasMessages ) DeclareSuccess();
			}
			catch( Exception exception )
			{
				var description = string.Format( "rule failed: {0}\n{1}", ourTypeNameInWords.Value, exception );
				Trace.TraceError( "validator: {0}", description );
				// With no property or target given, the Fatal message takes every target collected
				// before the exception.
				Add.Fatal( description );
			}

			return messages;
		}

		public virtual string MainTargetName
		{
			get
			{
				// With the default Target of typeof(object), this returns "Object".
				return Target.Name;
			}
		}

		protected abstract void Validate( object part );

		protected TReturn GetValueAndAddTargets<TPart, TReturn>( TPart from, Expression<Func<TPart, TReturn>> expr )
		{
			// Reading through the collector records the members the expression touches, so a later
			// message without explicit targets points at them.
			return targets.GetValue( from, expr );
		}

		protected void ClearMessages()
		{
			messages.Clear();
		}

		protected virtual void DeclareSuccess()
		{
			Add.Information( ToString() );
		}

		public virtual Type Target
		{
			get { return typeof( object ); }
		}

		public virtual bool NewMessageReplacesOldMessage( Message oldMessage, Message newMessage )
		{
			return oldMessage.TargetsMatch( newMessage );
		}

		protected object CurrentObject
		{
			get { return currentObject; }
		}

		protected virtual void FetchBeforeValidation()
		{
		}

		protected TReturn FetchOrDebug<TPart, TReturn>( TPart from, Expression<Func<TPart, TReturn>> expr )
		{
			var tempCollector = new MessageTargetCollector();
			// A separate collector keeps this read's targets apart so the debug message points
			// only at them, while they are still merged into the main collector.
			var result = tempCollector.GetResult<TPart, TReturn>( from, expr );

			// success or failure, still need the targets
			targets.AddTargets( tempCollector );

			if( result.HasValue ) return result.Value;

			// The failure is reported as a Debug-level message carrying the exception's text
			// instead of being thrown.
			var debugMessage = new Message( this, Message.Level.Debug, result.Exception.Message, tempCollector.ToArray() );
			AddMessage( debugMessage );

			// On failure the caller gets default(TReturn), e.g. null for references or 0 for int.
			return default( TReturn );
		}

		protected AddHelper Add { get; private set; }

		protected void AddMessage( Message.Level level, string text, string propertyName = null,
			object target = null )
		{
			MessageTarget[] targets = null;
			if( propertyName == null && target == null )
			{
				targets = this.targets.ToArray();
			}
			else
			{
				// A property name alone targets that property on the current object; a target
				// alone gives a MessageTarget with a null property name.
				var onlyTarget = new MessageTarget( target ?? currentObject, propertyName );
				targets = new[] { onlyTarget };
			}

			var message = new Message( this, level, text, targets );
			AddMessage( message );
		}

		protected void AddMessage( Message message )
		{
			messages.Add( message );
		}

		internal bool HasMessages
		{
			get { return messages.Count > 0; }
		}

		private string GetOurTypeNameAsWords()
		{
			// Each capital letter becomes a space plus its lowercase form, e.g.
			// "UniqueVserverName" becomes "unique vserver name" after Trim.
			return Regex.Replace(
				GetType().Name,
				"[A-Z]",
				match => string.Format( " {0}", match.Groups[ 0 ].Value.ToLower() ) ).Trim();
		}

		public override string ToString()
		{
			return ourTypeNameInWords.Value;
		}


		public class AddHelper
		{
			private readonly Action<Message.Level, string, string, object> adder;


			public AddHelper( Action<Message.Level, string, string, object> adder )
			{
				this.adder = adder;
			}

			public void Debug( string message, string propertyName = null, object target = null )
			{
				adder.Invoke( Message.Level.Debug, message, propertyName, target );
			}

			public void Information( string message, string propertyName = null, object target = null )
			{
				// Information messages are recorded at Level.Success.
				adder.Invoke( Message.Level.Success, message, propertyName, target );
			}

			public void Warning( string message, string propertyName = null, object target = null )
			{
				adder.Invoke( Message.Level.Warning, message, propertyName, target );
			}

			public void Error( string message, string propertyName = null, object target = null )
			{
				adder.Invoke( Message.Level.Error, message, propertyName, target );
			}

			public void Fatal( string message, string propertyName = null, object target = null )
			{
				adder.Invoke( Message.Level.Fatal, message, propertyName, target );
			}
		}


		private object currentObject;
		private List<Message> messages;
		/// <summary>
		/// Accumulates targets from reads through GetValueAndAddTargets and FetchOrDebug during the
		/// current GetMessages call.
		/// </summary>
		protected MessageTargetCollector targets;
	}
}
