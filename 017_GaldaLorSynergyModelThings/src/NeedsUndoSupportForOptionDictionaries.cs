/*
 * Keeps every public OptionDictionary property of the target type mirrored in one introduced
 * snapshot property, AllOptionDictionaryContent, which maps each property name to a copy of its
 * key/value pairs. At compile time the aspect checks the target's interfaces and OnDeserialized
 * methods and records the OptionDictionary properties in propMap. At runtime, InitializeAspect
 * subscribes weak listeners to those properties and to the dictionaries they hold. Each content
 * edit or dictionary replacement builds a new snapshot and assigns it, raising one extended
 * property change that carries the old snapshot. When the snapshot is assigned from outside,
 * HandleUndo writes its content back into the live dictionaries, and two flags keep these two
 * paths from triggering each other.
 */
namespace GaldaLor.Synergy.Model.Things
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Windows;
    using Core.Aspects;
    using Core.Interfaces;
    using static Core.ModelSupport.Json.AutoJson;
    using PostSharp;
    using PostSharp.Aspects;
    using PostSharp.Aspects.Advices;
    using PostSharp.Aspects.Configuration;
    using PostSharp.Aspects.Dependencies;
    using PostSharp.Extensibility;
    using PostSharp.Reflection;

    /// <summary>
    /// Ordered before aspects in the DataBinding role.
    /// </summary>
    [Serializable]
    [AspectRoleDependency(AspectDependencyAction.Order, AspectDependencyPosition.Before, StandardRoles.DataBinding)]
    public class NeedsUndoSupportForOptionDictionaries
       : InstanceLevelAspect, IWeakEventListener, IEqualityComparer<OptionDictionary>
    {
        /// <summary>
        /// Replaced as a whole on every change and never edited in place, so a snapshot passed out
        /// as an old value stays as it was.
        /// </summary>
        [NonSerialized] private Dictionary<string, Dictionary<string, string>> allOptionDictionaryContent;
        /// <summary>
        /// Finds the property name for a dictionary that raised a collection event; keys are
        /// compared by reference through this aspect's own comparer.
        /// </summary>
        [NonSerialized] private Dictionary<OptionDictionary, string> reverseNameMap;
        /// <summary>
        /// Set while this aspect assigns the snapshot itself, so the setter does not push that
        /// content back into the dictionaries.
        /// </summary>
        [NonSerialized] private bool updatingSinglePropertyDueToOptionDictionaryChange;
        /// <summary>
        /// Set while HandleUndo writes the dictionaries, so the property and collection events it
        /// causes are ignored.
        /// </summary>
        [NonSerialized] private bool updatingOptionDictionaryDueToSinglePropertyChange;

        /// <summary>
        /// Filled at compile time and, unlike the fields above, serialized with the aspect, so it
        /// is already available at runtime.
        /// </summary>
        private Dictionary<string, PropertyInfo> propMap;
        /// <summary>
        /// Text for the next change notification only; the setter clears it after use.
        /// </summary>
        private string alternativeDescription;

        [IgnoreAttribute]
        [IntroduceMember]
        [CopyCustomAttributes(typeof(IgnoreAttribute))]
        public Dictionary<string, Dictionary<string, string>> AllOptionDictionaryContent
        {
            get
            {
                return allOptionDictionaryContent;
            }
            // Notifies with the previous snapshot. Unless the assignment came from this aspect,
            // the new content is then copied into the live dictionaries.
            set
            {
                var oldContent = allOptionDictionaryContent;
                allOptionDictionaryContent = value;
                ((IHaveOnExtendedPropertyChangedMethod)Instance).OnExtendedPropertyChanged("AllOptionDictionaryContent", oldContent, alternativeDescription);
                alternativeDescription = null;
                if (!updatingSinglePropertyDueToOptionDictionaryChange)
                {
                    HandleUndo();
                }
            }
        }

        /// <summary>
        /// Null when the target declares no OnDeserialized method of its own.
        /// </summary>
        [ImportMember("OnDeserialized", IsRequired = false, Order = ImportMemberOrder.BeforeIntroductions)]
        public Action<StreamingContext> OriginalOnDeserializedMethod;

        /// <summary>
        /// The non-serialized fields come back empty after deserialization, so this rebuilds the
        /// listeners and the snapshot before running the target's own handler.
        /// </summary>
        [IntroduceMember(Visibility = Visibility.Family, OverrideAction = MemberOverrideAction.Ignore),
         OnDeserialized,
         CopyCustomAttributes(typeof(OnDeserializedAttribute), OverrideAction = CustomAttributeOverrideAction.Fail)]
        public void OnDeserialized(StreamingContext context)
        {
            if (Instance == null) return; //LinFu can instantiate the serialization engine without actually instantiating the object

            InitializeAspect();

            if (OriginalOnDeserializedMethod != null)
                OriginalOnDeserializedMethod(context);
        }

        #region CompileTimeValidate
        /// <summary>
        /// Both checks run before the result is decided, so errors from both are reported together.
        /// </summary>
        public override bool CompileTimeValidate(Type type)
        {
            bool validInterfaces = CompileTimeValidationOfInterfaces(type);
            bool validOnDeserialized = CompileTimeValidationOfOnDeserializedMethods(type);

            if (!validInterfaces) return false;
            return validOnDeserialized;
        }

        /// <summary>
        /// The setter casts Instance to IHaveOnExtendedPropertyChangedMethod, so the target has to
        /// implement it, directly, through a base type, or through
        /// AutoNotifyPropertyChangedAttribute.
        /// </summary>
        private static bool CompileTimeValidationOfInterfaces(Type type)
        {
            var interfaces = GetAllInterfaces(type);

            if (
                interfaces.Contains(typeof(IHaveOnExtendedPropertyChangedMethod)) ||
                TypeWillGetOurAutoNotification(type)
            )
            {
                return true;
            }
            else
            {
                Message.Write(
                    MessageLocation.Of(type),
                    SeverityType.Error, "NUSFOD01",
                    "NUSFOD01: {0} does not implement IHaveOnExtendedPropertyChangedMethod or wear AutoNotifyPropertyChangedAttribute",
                    type.Name);
                return false;
            }
        }

        /// <summary>
        /// Passes with no OnDeserialized method, or with exactly one that is named OnDeserialized,
        /// the name that the ImportMember above looks for.
        /// </summary>
        private static bool CompileTimeValidationOfOnDeserializedMethods(Type type)
        {
            var onDeserializedMethods = FindOnDeserializedMethods(type).ToList();

            if (onDeserializedMethods.Count == 0)
            {
                return true;
            }
            else if (onDeserializedMethods.Count == 1)
            {
                if (onDeserializedMethods[0].Name == "OnDeserialized")
                {
                    return true;
                }
                else
                {
                    Message.Write(
                        MessageLocation.Of(type),
                        SeverityType.Error, "NUSFOD02",
                        "NUSFOD02: {0} OnDeserialized method is not named OnDeserialized",
                        type.Name);
                    return false;
                }
            }
            else
            {
                Message.Write(
                    MessageLocation.Of(type),
                    SeverityType.Error, "NUSFOD23",
                    "NUSFOD23: {0} has more than one OnDeserialized method",
                    type.Name);
                return false;
            }
        }

        private static IEnumerable<MethodInfo> FindOnDeserializedMethods(Type type)
        {
            return type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic).
                Where(IsOnDeserializedMethod);
        }

        private static bool IsOnDeserializedMethod(MethodInfo method)
        {
            object[] attributes = method.GetCustomAttributes(typeof(OnDeserializedAttribute), true);
            return attributes.Length > 0;
        }

        private static bool TypeWillGetOurAutoNotification(Type type)
        {
            return type.GetCustomAttributes(typeof(AutoNotifyPropertyChangedAttribute), true).Count() > 0;
        }

        /// <summary>
        /// Walks up the base types until BaseType is null; Distinct drops interfaces that are
        /// declared at more than one level.
        /// </summary>
        private static IEnumerable<Type> GetAllInterfaces(Type type)
        {
            if (type == null) return Enumerable.Empty<Type>();

            return type.GetInterfaces()
                .Concat(GetAllInterfaces(type.BaseType))
                .Distinct();
        }
        #endregion

        /// <summary>
        /// Only properties whose type is exactly OptionDictionary are collected, so properties
        /// typed as a subclass are not tracked.
        /// </summary>
        public override void CompileTimeInitialize(Type type, AspectInfo aspectInfo)
        {
            var optionDictionaryProps = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.PropertyType == typeof(OptionDictionary));

            propMap = optionDictionaryProps.ToDictionary(prop => prop.Name, prop => prop);

            if (propMap.Count == 0) 
            {
                Message.Write(
                    MessageLocation.Of(type), 
                    SeverityType.Warning, "NUSFOD02", 
                    "NUSFOD02: {0} does not have any OptionDictionary properties",
                    type.Name);
            }
            
            base.CompileTimeInitialize(type, aspectInfo);
        }

        public override void RuntimeInitializeInstance()
        {
            InitializeAspect();
            base.RuntimeInitializeInstance();
        }


        /// <summary>
        /// Runs from RuntimeInitializeInstance and again from OnDeserialized. Each listener is
        /// removed before it is added so that a second run does not subscribe twice. A property
        /// holding null gets no key in the snapshot.
        /// </summary>
        private void InitializeAspect()
        {
            reverseNameMap = new Dictionary<OptionDictionary, string>(this);
            allOptionDictionaryContent = new Dictionary<string, Dictionary<string, string>>();

            foreach (var name in propMap.Keys)
            {
                PropertyChangedEventManager.RemoveListener((INotifyPropertyChanged)Instance, this, name);
                PropertyChangedEventManager.AddListener((INotifyPropertyChanged)Instance, this, name);

                var existing = GetOptionDictionaryFromInstance(name);
                if (existing != null)
                {
                    CollectionChangedEventManager.RemoveListener(existing, this);
                    CollectionChangedEventManager.AddListener(existing, this);
                    reverseNameMap[existing] = name;
                    allOptionDictionaryContent[name] = GetCopyOfOptionDictionaryContent(existing);
                }
            }
        }

        /// <summary>
        /// A property change carries the replaced dictionary as OriginalValue; a collection change
        /// means the contents of a tracked dictionary were edited. Returns true in every case.
        /// </summary>
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            var potentialDictionaryReplacement = e as ExtendedPropertyChangedEventArgs;
            if (potentialDictionaryReplacement != null)
            {
                HandlePossibleDictionaryReplacement(potentialDictionaryReplacement);
            }
            else
            {
                var notifyCollectionChanged = e as NotifyCollectionChangedEventArgs;
                if (notifyCollectionChanged != null)
                {
                    // we only listen to dictionaries, so we know that the sender will be an OptionDictionary for this
                    HandleProbableDictionaryChange((OptionDictionary)sender, notifyCollectionChanged);
                }
            }
            return true;
        }

        private void HandlePossibleDictionaryReplacement(ExtendedPropertyChangedEventArgs eventArgs)
        {
            if (updatingOptionDictionaryDueToSinglePropertyChange) return;

            // Events with no property name, or that are marked safe to ignore, leave the snapshot
            // as it is.
            if (string.IsNullOrEmpty(eventArgs.PropertyName) || eventArgs.IsSafeToIgnore) return;

            var newValue = GetOptionDictionaryFromInstance(eventArgs.PropertyName);

            // The property listeners are registered only for names in propMap, so the original
            // value is that property's previous OptionDictionary.
            HandleDictionaryReplacement(eventArgs.PropertyName, (OptionDictionary)eventArgs.OriginalValue, newValue);
        }

        /// <summary>
        /// For example, if property Flags goes from dictionary A to dictionary B, the listener
        /// moves from A to B, the Flags entry becomes a copy of B's pairs, and exactly one
        /// notification is raised. A null on either side only removes or only adds.
        /// </summary>
        private void HandleDictionaryReplacement(string name, OptionDictionary oldValue, OptionDictionary newValue)
        {
            var clonedDictionary = GetCloneOfCachedOptionDictionaryContent();

            if (oldValue != null)
            {
                CollectionChangedEventManager.RemoveListener(oldValue, this);
                clonedDictionary.Remove(name);
                reverseNameMap.Remove(oldValue);
            }
            if (newValue != null)
            {
                CollectionChangedEventManager.AddListener(newValue, this);
                clonedDictionary[name] = GetCopyOfOptionDictionaryContent(newValue);
                reverseNameMap[newValue] = name;
            }

            SetCachedOptionDictionaryContentAndTriggerUndoableChangeNotification(clonedDictionary);
        }

        /// <summary>
        /// Shallow copy: the inner dictionaries are shared with the current snapshot, which is
        /// acceptable because callers only replace entries and never edit them.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> GetCloneOfCachedOptionDictionaryContent()
        {
            var clonedDictionary = new Dictionary<string, Dictionary<string, string>>();

            foreach (var key in allOptionDictionaryContent.Keys)
                clonedDictionary[key] = allOptionDictionaryContent[key];

            return clonedDictionary;
        }

        /// <summary>
        /// Copies the pairs so that later edits to the live dictionary cannot change a snapshot
        /// that has already been published.
        /// </summary>
        private static Dictionary<string, string> GetCopyOfOptionDictionaryContent(OptionDictionary newValue)
        {
            var copy = new Dictionary<string, string>();

            newValue.ToList().ForEach(pair => copy.Add(pair.Key, pair.Value));

            return copy;
        }

        private void HandleProbableDictionaryChange(OptionDictionary sender, NotifyCollectionChangedEventArgs eventArgs)
        {
            if (updatingOptionDictionaryDueToSinglePropertyChange) return;

            // Every dictionary that gets a collection listener is also put in reverseNameMap at
            // the same time, so this lookup finds the sender.
            var name = reverseNameMap[sender];
            var clonedDictionary = GetCloneOfCachedOptionDictionaryContent();
            clonedDictionary[name] = GetCopyOfOptionDictionaryContent(sender);
            alternativeDescription = GetAlternativeDescription(eventArgs, name);
            SetCachedOptionDictionaryContentAndTriggerUndoableChangeNotification(clonedDictionary);
        }

        /// <summary>
        /// For example, removing the single pair (Mode, fast) from property Render gives "remove
        /// render.Mode", and adding or replacing with the single pair (Mode, slow) gives
        /// "render.Mode = slow". Any event with several items, such as a reset, returns null, and
        /// the notification then gets no alternative description.
        /// </summary>
        private static string GetAlternativeDescription(NotifyCollectionChangedEventArgs eventArgs, string name)
        {
            if (eventArgs.Action == NotifyCollectionChangedAction.Remove && eventArgs.OldItems.Count == 1)
            {
                var pair = (KeyValuePair<string, string>)eventArgs.OldItems[0];
                return string.Format("remove {0}.{1}", name.ToLower(), pair.Key);
            }
            else if (eventArgs.NewItems != null && eventArgs.NewItems.Count == 1)
            {
                var pair = (KeyValuePair<string, string>)eventArgs.NewItems[0];
                return string.Format("{0}.{1} = {2}", name.ToLower(), pair.Key, pair.Value);
            }
            return null;
        }

        /// <summary>
        /// Makes the instance match the snapshot. Names in the snapshot get a dictionary, created
        /// and registered if missing, that is cleared and refilled; other names have their property
        /// set to null after their listener is removed.
        /// </summary>
        private void HandleUndo()
        {
            updatingOptionDictionaryDueToSinglePropertyChange = true;

            foreach (var name in propMap.Keys)
            {
                if (allOptionDictionaryContent.ContainsKey(name))
                {
                    var tempDict = allOptionDictionaryContent[name];
                    var toOverwrite = GetOptionDictionaryFromInstance(name);
                    if (toOverwrite == null)
                    {
                        toOverwrite = new OptionDictionary();
                        SetOptionDictionaryOnInstance(name, toOverwrite);
                        // Registered so that later edits to the new dictionary are tracked; the
                        // events raised while it is filled here are skipped because of the flag.
                        CollectionChangedEventManager.AddListener(toOverwrite, this);
                        reverseNameMap[toOverwrite] = name;
                    }
                    // Clear comes before Inhale so that keys missing from the snapshot do not
                    // survive.
                    toOverwrite.Clear();
                    toOverwrite.Inhale(tempDict);
                }
                else
                {
                    var toRemove = GetOptionDictionaryFromInstance(name);
                    if (toRemove != null)
                    {
                        CollectionChangedEventManager.RemoveListener(toRemove, this);
                        reverseNameMap.Remove(toRemove);
                    }
                    SetOptionDictionaryOnInstance(name, null);
                }
            }

            updatingOptionDictionaryDueToSinglePropertyChange = false;
        }

        /// <summary>
        /// The live dictionaries already hold this content, so the flag stops the setter from
        /// calling HandleUndo.
        /// </summary>
        private void SetCachedOptionDictionaryContentAndTriggerUndoableChangeNotification(Dictionary<string, Dictionary<string, string>> newDict)
        {
            updatingSinglePropertyDueToOptionDictionaryChange = true;
            AllOptionDictionaryContent = newDict; 
            updatingSinglePropertyDueToOptionDictionaryChange = false; 
        }

        /// <summary>
        /// The name must be a key of propMap, otherwise the indexer throws.
        /// </summary>
        private OptionDictionary GetOptionDictionaryFromInstance(string name)
        {
            return (OptionDictionary)propMap[name].GetValue(Instance, null);
        }

        private void SetOptionDictionaryOnInstance(string name, OptionDictionary value)
        {
            propMap[name].SetValue(Instance, value, null);
        }

        /// <summary>
        /// Reference identity, so two dictionaries with equal contents are still tracked as
        /// separate entries.
        /// </summary>
        bool IEqualityComparer<OptionDictionary>.Equals(OptionDictionary x, OptionDictionary y)
        {
            return object.ReferenceEquals(x, y);
        }

        int IEqualityComparer<OptionDictionary>.GetHashCode(OptionDictionary obj)
        {
            return obj.GetHashCode();
        }
    }
}
