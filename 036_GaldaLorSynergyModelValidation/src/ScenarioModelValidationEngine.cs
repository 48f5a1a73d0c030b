/*
 * Keeps a live set of validation messages for model objects in step with a change-notifying
 * collection. Construction queues every object with each of its validators. Work then runs in
 * batches on the creating dispatcher at ApplicationIdle priority. Each batch handles queued
 * collection and property events first, then pending validations, until both queues are empty or
 * the 60 ms timer sets the interrupt flag; it reschedules itself while work remains. Each newly
 * stored message gets a watcher whose callback removes the message and requeues its validation.
 * GetMessagesFor answers queries with guard messages for bad input, a fresh single-property
 * validation while work is pending, or else the stored messages, filtered by severity.
 */
namespace GaldaLor.Synergy.Model.Validation
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;
    using System.Timers;
    using System.Windows;
    using System.Windows.Threading;

    using GaldaLor.Synergy.CommonMath;
    using GaldaLor.Synergy.Core.Aspects;
    using GaldaLor.Synergy.Core.Interfaces;
    using GaldaLor.Synergy.Core.ModelSupport;
    using GaldaLor.Synergy.Model.Things;

    using Timer = System.Timers.Timer;

    public class ScenarioModelValidationEngine :
        IGetValidationMessages, IWeakEventListener, INotifyPropertyChanged
    {
        private readonly RunsValidators runner;
        private readonly MessageCollection messageCollection;
        private readonly MessageSummary messageSummary;
        private readonly Dispatcher creatingDispatcher;
        /// <summary>
        /// Raw events from the weak event manager, handled before any pending validation so that
        /// deletions and edits take effect before older validations run.
        /// </summary>
        private readonly Queue<IndexedCollectionChangedEventArgs> incomingEvents;
        /// <summary>
        /// Tuple equality compares both items with Equals, so queuing the same object and validator
        /// pair again before it runs adds nothing.
        /// </summary>
        private readonly HashSet<Tuple<object, IValidate>> validationsToPerform;
        /// <summary>
        /// Maps each stored message to the watcher that invalidates it; entries are dropped in
        /// RemoveMessage.
        /// </summary>
        private readonly Dictionary<Message, WatchingMessageInvalidator> invalidatorsByMessage;
        private readonly Timer timer;
        /// <summary>
        /// Set from the timer's thread-pool thread and polled by the DoSomeWork loop.
        /// </summary>
        private bool interruptPlease;

        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Counts stored messages, not completed validations.
        /// </summary>
        public int ProgressValue
        {
            get
            {
                return this.messageCollection.Count;
            }
        }


        /// <summary>
        /// Adds outstanding work to the stored count; for example, 40 messages, 2 queued events and
        /// 10 pending validations report 40 of 52.
        /// </summary>
        public int ProgressMax
        {
            get
            {
                return this.messageCollection.Count + this.incomingEvents.Count + this.validationsToPerform.Count;
            }
        }


        public bool IsWorkPending
        {
            get
            {
                return this.incomingEvents.Count > 0 || this.validationsToPerform.Count > 0;
            }
        }


        public Message.Level MinimumSeverityWhenInterrogatingObject { get; set; }

        public IEnumerable<Message> AllMessages
        {
            get
            {
                return this.messageCollection;
            }
        }


        public ISummarizeMessages Summary
        {
            get
            {
                return this.messageSummary;
            }
        }


        public ScenarioModelValidationEngine(IEnumerable<object> collection, IEnumerable<IValidate> validators)
        {
            this.runner = new RunsValidators(validators);
            this.incomingEvents = new Queue<IndexedCollectionChangedEventArgs>();
            this.validationsToPerform = new HashSet<Tuple<object, IValidate>>();
            this.invalidatorsByMessage = new Dictionary<Message, WatchingMessageInvalidator>();
            // Every later batch is posted to this dispatcher, so all work runs on the thread that
            // built the engine.
            this.creatingDispatcher = Dispatcher.CurrentDispatcher;
            // Fires every 60 ms on a thread-pool thread while a DoSomeWork batch runs. Each firing
            // bounds how long one batch holds the UI dispatcher.
            this.timer = new Timer { AutoReset = true, Interval = 60, Enabled = false };
            this.timer.Elapsed += this.InterruptValidation;
            this.messageCollection = new MessageCollection();
            this.messageSummary = new MessageSummary();
            this.MinimumSeverityWhenInterrogatingObject = Message.Level.Success;
            // The initial validations are queued before subscribing, and the first batch is
            // scheduled only after both steps. The cast throws if the collection does not
            // implement INotifyIndexedCollectionChanged.
            this.QueueValidation(collection);
            IndexedCollectionChangedEventManager.AddListener((INotifyIndexedCollectionChanged)collection, this);
            this.NotifyProgressAndScheduleMoreWorkIfNecessary();
        }


        private void InterruptValidation(object sender, EventArgs eventArgs)
        {
            this.interruptPlease = true;
        }


        /// <summary>
        /// Requires a BelongsToScenario member; a null Model marks an object that has left the
        /// model.
        /// </summary>
        private bool HasBeenRemovedSinceValidationRequested(object member)
        {
            return ((BelongsToScenario)member).Model == null;
        }


        /// <summary>
        /// The flag is cleared at the start, and the loop is a do-while, so each batch processes at
        /// least one item even if the timer has already fired. The loop ends early when both queues
        /// are empty.
        /// </summary>
        private void DoSomeWork()
        {
            this.interruptPlease = false;
            this.timer.Start();

            do
            {
                if (this.incomingEvents.Count > 0)
                {
                    this.HandleQueuedEvent(this.incomingEvents.Dequeue());
                }
                else if (this.validationsToPerform.Count > 0)
                {
                    // HashSet has no defined order, so pending validations run in no particular
                    // order.
                    Tuple<object, IValidate> validation = this.validationsToPerform.First();
                    this.validationsToPerform.Remove(validation);
                    this.PerformQueuedValidation(validation.Item1, validation.Item2);
                }
                else
                {
                    break;
                }
            }
            while (this.interruptPlease == false);

            // Stops the timer between batches so it is not firing while the dispatcher is idle.
            this.timer.Stop();
            this.NotifyProgressAndScheduleMoreWorkIfNecessary();
        }


        private void NotifyProgressAndScheduleMoreWorkIfNecessary()
        {
            this.NotifyProgress();

            if (this.IsWorkPending)
            {
                // ApplicationIdle lets input and rendering run between batches. Because this is
                // also called for each incoming event, several batches can be posted, and any
                // extra batch leaves the loop as soon as it finds the queues empty.
                this.creatingDispatcher.BeginInvoke(new Action(this.DoSomeWork), DispatcherPriority.ApplicationIdle);
            }
        }


        /// <summary>
        /// Validations for objects deleted after queuing are skipped. An equal message already
        /// stored is ignored, so it gets no new watcher and raises no notifications.
        /// </summary>
        private void PerformQueuedValidation(object member, IValidate validator)
        {
            if (this.HasBeenRemovedSinceValidationRequested(member))
            {
                return;
            }

            foreach (Message message in validator.GetMessages(member))
            {
                // Gathers the distinct targets of the new message and of any messages it replaces,
                // so each target is notified once.
                HashSet<MessageTarget> affectedTargets = new HashSet<MessageTarget>();
                var targetCollector = new Action<MessageTarget>(m => affectedTargets.Add(m));

                if (this.AddMessage(message, targetCollector))
                {
                    Action killer = delegate
                    {
                        this.RemoveMessagesAndRevalidateObjects(message, member, validator);
                    };

                    // When the watcher fires, it drops this message and requeues this member with
                    // this validator.
                    var messageInvalidator = WatchingMessageInvalidator.WatchAndRequestKill(killer, message.Targets);
                    // The indexer overwrites any watcher already stored under an equal message.
                    this.invalidatorsByMessage[message] = messageInvalidator;

                    // Removal runs after the new message is stored, because
                    // RemoveMessagesObsoletedBy skips the new message by reference.
                    this.RemoveMessagesObsoletedBy(validator, message, targetCollector);

                    BroadcastUndoSafePropertyChangeNotificationsFor(affectedTargets);
                }
            }
        }


        /// <summary>
        /// A clash message links several objects, so each other object it targets is requeued with
        /// the same validator. GroupBy followed by First keeps one entry per object when an object
        /// appears with several property names.
        /// </summary>
        private void RemoveMessagesAndRevalidateObjects(Message message, object member, IValidate validator)
        {
            Trace.TraceInformation("validator: message \"{0}\" invalidated by WMI; queueing {1} for {2}", message.Text, validator, member);
            this.RemoveMessage(message);
            this.QueueValidation(member, validator);

            if (validator is IValidateForClashing)
            {
                var messageTargets = message.Targets.GroupBy(t => t.TargetObject).Select(g => g.First());
                foreach (var target in messageTargets.Where(t => !ReferenceEquals(t.TargetObject, member)))
                {
                    this.QueueValidation(target.TargetObject, validator);
                }
            }
        }


        private static void BroadcastUndoSafePropertyChangeNotificationsFor(IEnumerable<MessageTarget> affectedTargets)
        {
            foreach (MessageTarget affectedTarget in affectedTargets)
            {
                BroadcastUndoSafePropertyChangeNotificationsFor(affectedTarget);
            }
        }


        /// <summary>
        /// Objects that do not implement IHaveOnExtendedPropertyChangedMethod are skipped. For the
        /// others, a notification for the target's property is raised without an original value, so
        /// listeners can refresh the shown validation state.
        /// </summary>
        private static void BroadcastUndoSafePropertyChangeNotificationsFor(MessageTarget target)
        {
            if (target.TargetObject is IHaveOnExtendedPropertyChangedMethod)
            {
                ((IHaveOnExtendedPropertyChangedMethod) target.TargetObject)
                    .OnExtendedPropertyChanged(target.TargetPropertyName, ExtendedPropertyChangedEventArgs.OriginalValueOmittedForNonChange);
            }
        }


        /// <summary>
        /// Events of any other argument type are dropped without action.
        /// </summary>
        private void HandleQueuedEvent(IndexedCollectionChangedEventArgs incomingEvent)
        {
            if (incomingEvent.OriginalEventArgs is NotifyCollectionChangedEventArgs)
            {
                this.HandleCollectionChange((NotifyCollectionChangedEventArgs)incomingEvent.OriginalEventArgs);
            }
            else if (incomingEvent.OriginalEventArgs is ExtendedPropertyChangedEventArgs)
            {
                var change = (ExtendedPropertyChangedEventArgs)incomingEvent.OriginalEventArgs;
                this.HandlePropertyChange(incomingEvent.OriginalSender, change);
            }
        }


        /// <summary>
        /// Only Add and Remove are handled; Replace, Move and Reset throw inside the dispatcher
        /// batch.
        /// </summary>
        private void HandleCollectionChange(NotifyCollectionChangedEventArgs change)
        {
            if (change.Action == NotifyCollectionChangedAction.Add)
            {
                this.HandleAddition(change.NewItems);
            }
            else if (change.Action == NotifyCollectionChangedAction.Remove)
            {
                this.HandleDeletion(change.OldItems);
            }
            else
            {
                throw new InvalidOperationException(change.Action.ToString());
            }
        }


        /// <summary>
        /// Reads only the first entry of NewItems.
        /// </summary>
        private void HandleAddition(System.Collections.IList newItems)
        {
            this.QueueValidation(newItems[0]);
        }


        private void HandleDeletion(System.Collections.IList oldItems)
        {
            var deletedMember = oldItems[0];

            // Clash revalidation must be queued first, because it finds the other objects through
            // the deleted member's current messages, which are removed on the next lines.
            this.QueueRevalidationForClashes(deletedMember);

            var messagesForTheDeletedMember = this.GetCurrentlyHeldMessagesForObject(deletedMember);
            // ToList copies the query before any removal, so the message collection is not changed
            // while it is being enumerated.
            messagesForTheDeletedMember.ToList().ForEach(m => this.RemoveMessage(m));
        }


        /// <summary>
        /// Looks at the messages currently held for every target object of the new message. It
        /// keeps those from the same validator instance, excluding the new message itself, that the
        /// validator says the new message replaces. The list is built before any removal so the
        /// lazy query is not read while messageCollection changes.
        /// </summary>
        private void RemoveMessagesObsoletedBy(IValidate validator, Message message, Action<MessageTarget> targetCollector)
        {
            var targetObjects = from t in message.Targets select t.TargetObject;
            var currentMessagesForTargets = targetObjects.SelectMany(this.GetCurrentlyHeldMessagesForObject);
            var messagesToRemove =
                currentMessagesForTargets
                    .Where(m => m.Validator == validator)
                    .Where(m => !ReferenceEquals(m, message))
                    .Where(m => validator.NewMessageReplacesOldMessage(m, message)).ToList();
            messagesToRemove.ForEach(m => this.RemoveMessage(m, targetCollector));
        }


        /// <summary>
        /// Acts only on a named property whose change carries an original value and is not marked
        /// ignorable for validation. It first drops the messages on that property and requeues
        /// their validators, then lets manually controlled validators requeue their own targets.
        /// </summary>
        private void HandlePropertyChange(object originalSender, ExtendedPropertyChangedEventArgs propertyChange)
        {
            if (!string.IsNullOrEmpty(propertyChange.PropertyName) && propertyChange.IsOriginalValuePresent && !propertyChange.IsSafeToIgnoreForValidationChecks)
            {
                string propertyName = propertyChange.PropertyName;
                this.RequestRevalidation(originalSender, propertyName);
                this.QueueManualRevalidation(originalSender, propertyName);
            }
        }


        private void RequestRevalidation(object targetObject, string propertyName)
        {
            MessageCollection messages = this.messageCollection.GetMessagesFor(targetObject, propertyName);

            if (messages == null)
            {
                return;
            }

            // Each message is requeued for all its targets before being removed, so objects it
            // links through other properties are checked again.
            foreach (Message message in messages)
            {
                this.RequestRevalidation(message);

                this.RemoveMessage(message);
            }
        }


        private void RequestRevalidation(Message message)
        {
            foreach (var target in message.Targets)
            {
                this.RequestRevalidation(message.Validator, target.TargetObject);
            }
        }


        /// <summary>
        /// Queues only targets the validator accepts; for example, a target of an unrelated type in
        /// a multi-object message is skipped.
        /// </summary>
        private void RequestRevalidation(IValidate validator, object targetObject)
        {
            if (validator.Target.IsAssignableFrom(targetObject.GetType()))
            {
                this.QueueValidation(targetObject, validator);
            }
        }


        private bool AddMessage(Message message, Action<MessageTarget> targetCollector)
        {
            // A false result means an equal message is already stored. In that case the summary
            // and the collector are left untouched, which keeps the summary counts in step with
            // the collection.
            bool isNewMessage = this.messageCollection.Add(message);
            if (isNewMessage)
            {
                this.messageSummary.Add(message);
                message.Targets.ToList().ForEach(targetCollector);
            }

            return isNewMessage;
        }


        /// <summary>
        /// The result is true only when the message was actually removed. The collector is optional
        /// so that callers that do not broadcast changes can skip gathering targets.
        /// </summary>
        private bool RemoveMessage(Message message, Action<MessageTarget> targetCollector = null)
        {
            bool isNewMessage = this.messageCollection.Remove(message);
            if (isNewMessage)
            {
                if (this.invalidatorsByMessage.ContainsKey(message))
                {
                    this.invalidatorsByMessage.Remove(message);
                }

                if (targetCollector != null)
                {
                    message.Targets.ToList().ForEach(targetCollector);
                }
                this.messageSummary.Remove(message);
            }

            return isNewMessage;
        }


        private IEnumerable<Message> GetCurrentlyHeldMessagesForObject(object t)
        {
            // A null property name asks for messages on any property, and a null result becomes an
            // empty sequence.
            IEnumerable<Message> currentMessagesForTargets = ((IGetValidationMessages)this.messageCollection).GetMessagesFor(t, null) ?? Enumerable.Empty<Message>();
            return currentMessagesForTargets;
        }


        private IEnumerable<IValidate> GetClashDetectors(object member)
        {
            return this.GetValidators(member).Where(v => v is IValidateForClashing);
        }


        private IEnumerable<IValidate> GetValidators(object member)
        {
            return this.runner.GetValidatorsForType(member.GetType());
        }


        /// <summary>
        /// For each validator that asks for a full recheck after this change, every distinct object
        /// targeted by its current messages is requeued, provided it matches the validator's Target
        /// type.
        /// </summary>
        private void QueueManualRevalidation(object part, string propertyName)
        {
            foreach (INeedManualControlOverRevalidation validator in this.runner.InquisitiveValidators)
            {
                if (validator.ReValidateAllMyTargetsBecauseOfAChangeTo(part, propertyName))
                {
                    var messages = this.messageCollection.Where(m => m.Validator == validator);
                    var relevantObjects = messages.SelectMany(m => m.Targets).Select(t => t.TargetObject).Distinct();

                    foreach (var relevantObject in relevantObjects)
                    {
                        if (validator.Target.IsAssignableFrom(relevantObject.GetType()))
                        {
                            this.QueueValidation(relevantObject, (IValidate)validator);
                        }
                    }
                }
            }
        }


        private void QueueRevalidationForClashes(object removedMember)
        {
            foreach (IValidate clashDetector in this.GetClashDetectors(removedMember))
            {
                this.QueueRevalidationForSpecificClash(removedMember, clashDetector);
            }
        }


        private void QueueRevalidationForSpecificClash(object removedMember, IValidate clashDetector)
        {
            // Only Warning, Error and Fatal messages from this clash detector that involve the
            // removed member are used. Their other target objects are requeued, and the removed
            // member itself is excluded.
            IEnumerable<Message> relevantMessages =
                this.messageCollection
                    .Where(m => m.Validator == clashDetector)
                    .Where(m => m.WarningLevel > Message.Level.Success)
                    .Where(m => m.AppliesTo(removedMember, null));
            IEnumerable<object> targetObjects =
                (from m in relevantMessages from t in m.Targets select t.TargetObject).Where(m => !ReferenceEquals(m, removedMember)).Distinct();
            foreach (object targetObject in targetObjects)
            {
                this.QueueValidation(targetObject, clashDetector);
            }
        }


        private void QueueValidation(IEnumerable<object> collection)
        {
            foreach (object c in collection)
            {
                this.QueueValidation(c);
            }
        }


        private void QueueValidation(object member)
        {
            this.QueueValidation(member, this.GetValidators(member));
        }


        private void QueueValidation(object member, IEnumerable<IValidate> validators)
        {
            foreach (IValidate v in validators)
            {
                this.QueueValidation(member, v);
            }
        }


        private void QueueValidation(object member, IValidate validator)
        {
            this.validationsToPerform.Add(new Tuple<object, IValidate>(member, validator));
        }


        public MessageCollection GetMessagesFor(object source, string propertyName)
        {
            // The first non-null result wins, and the order matters: the later checks cast the
            // source to BelongsToScenario and read Model. For example, a string source returns the
            // non-model Fatal message, and a detached model object returns the deleted Error
            // message.
            return FatalMessageAboutValidatingNull(source) ??
                   FatalMessageAboutValidatingNonModelObject(source) ??
                   ErrorMessageAboutValidatingDeletedObject(source) ??
                   UpToDateMessagesForTheRequestedObjectAndProperty(source, propertyName);
        }


        private MessageCollection UpToDateMessagesForTheRequestedObjectAndProperty(object source, string propertyName)
        {
            // While work is queued, stored messages may be stale, so the property is validated
            // directly unless CanFastUpdate excludes it. Otherwise the stored messages are used.
            IEnumerable<Message> messagesForObjectAndAnyIncomingChanges =
                this.IsWorkPending && CanFastUpdate(source, propertyName)
                    ? this.runner.ValidateSingleProperty(source, propertyName)
                    : this.messageCollection.GetMessagesFor(source, propertyName);

            return FilterBySeverity(messagesForObjectAndAnyIncomingChanges, this.MinimumSeverityWhenInterrogatingObject);
        }


        /// <summary>
        /// Only three property names are excluded from direct validation; the source argument does
        /// not affect the result.
        /// </summary>
        public static bool CanFastUpdate(object source, string propertyName)
        {
            return !"RackNumber".Equals(propertyName) && !"Site".Equals(propertyName) && !"PositionInRack".Equals(propertyName);
        }


        /// <summary>
        /// Returns null rather than an empty collection. For example, with the default Success
        /// minimum, a set containing only Debug messages yields null.
        /// </summary>
        private static MessageCollection FilterBySeverity(IEnumerable<Message> originalCollection, Message.Level minimumSeverity = Message.Level.Success)
        {
            if (originalCollection == null)
            {
                return null;
            }

            List<Message> filteredMessages = originalCollection.Where(m => m.WarningLevel >= minimumSeverity).ToList();
            if (filteredMessages.Count == 0)
            {
                return null;
            }

            return new MessageCollection(filteredMessages);
        }


        private static MessageCollection FatalMessageAboutValidatingNull(object source)
        {
            if (source == null)
            {
                // Has no validator and no targets.
                var message = new Message(null, Message.Level.Fatal, "attempt to validate null");
                return message.AsCollection();
            }

            return null;
        }


        private static MessageCollection FatalMessageAboutValidatingNonModelObject(object source)
        {
            if (!(source is BelongsToScenario))
            {
                var message = new Message(null, Message.Level.Fatal, "attempt to validate non-model object");
                return message.AsCollection();
            }

            return null;
        }


        private static MessageCollection ErrorMessageAboutValidatingDeletedObject(object source)
        {
            if (((BelongsToScenario)source).Model == null)
            {
                var message = new Message(null, Message.Level.Error, "item has been deleted", source, "Model");
                return message.AsCollection();
            }

            return null;
        }


        /// <summary>
        /// Called after every batch and every received event, so bound progress indicators refresh.
        /// </summary>
        private void NotifyProgress()
        {
            this.OnPropertyChanged("ProgressValue");
            this.OnPropertyChanged("ProgressMax");
            this.OnPropertyChanged("IsWorkPending");
        }


        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        /// <summary>Receives events from the centralized event manager.</summary>
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(IndexedCollectionChangedEventManager))
            {
                // Events are only queued here; they are handled later in a dispatcher batch.
                this.incomingEvents.Enqueue((IndexedCollectionChangedEventArgs)e);
                this.NotifyProgressAndScheduleMoreWorkIfNecessary();
            }
            else
            {
                // Any other event manager is treated as a wiring error and throws.
                string reason = string.Format("did not expect events from {0}", managerType.Name);
                throw new InvalidOperationException(reason);
            }

            return true; // handled it
        }
    }
}
