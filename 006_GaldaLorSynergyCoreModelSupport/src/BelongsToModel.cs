/*
 * Gives each domain object a random identity and keeps it in step with a shared model. Setting
 * Model makes the model and the object register each other, then hands that model to every
 * property holding another such object. The object listens to its own property changes, so a
 * nested object assigned later either receives this object's model or, when this one has none,
 * supplies its own. Equality is by reference. State goes to and from JSON through AutoJson, with
 * _id and _type added and, for a top-level save, tool and user metadata.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Security.Principal;
using System.Windows;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport.Json;
using static GaldaLor.Synergy.Core.ModelSupport.Json.AutoJson;
using System.Diagnostics;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.CSharp.RuntimeBinder;

namespace GaldaLor.Synergy.Core.ModelSupport
{
    [Serializable]
    [AutoNotifyPropertyChanged]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly", Justification = "Base class implements ISerializable")]
    public partial class BelongsToModel : IHaveGloballyUniqueIdentifier, IForceWPFViewsToCheckMyIndexPropertiesAgain, IWeakEventListener, IPopulateJsonObject
    {
        [Ignore]
        private Guid identifier;
        [Ignore]
        private int hashCode;
        [NonSerialized]
        private IModel model;

        /// <summary>
        /// Every instance, including those built through the JSON constructor that chains here,
        /// gets a fresh identifier and starts listening to its own property changes.
        /// </summary>
        public BelongsToModel()
            : base()
        {
            SetNewIdentifier();
            ObserveSelfToPropagateModelMembership();
        }

        // Required for JSON creation to work
        protected BelongsToModel(JsonObject json, IJsonPopulationSettings context)
            : this()
        {
        }

        public Guid Identifier
        {
            get { return identifier; }
        }

        /// <summary>
        /// The change notification carries the old identifier so listeners can still match it; the
        /// cached hash code is replaced along with it.
        /// </summary>
        void IHaveGloballyUniqueIdentifier.GetNewIdentifier()
        {
            var oldIdValue = identifier;
            SetNewIdentifier();
            ((IHaveOnExtendedPropertyChangedMethod)this).OnExtendedPropertyChanged("Identifier", oldIdValue);
        }

        /// <summary>
        /// The hash code is computed once here and cached, so GetHashCode depends only on the
        /// identifier.
        /// </summary>
        private void SetNewIdentifier()
        {
            this.identifier = Guid.NewGuid();
            this.hashCode = identifier.GetHashCode();
        }

        [SuppressAutoNotification]
        public IModel Model
        {
            get { return model; }
            set
            {
                // Assigning the model the object already has does nothing, which also ends the
                // call that SimpleModel makes back into this setter.
                if (model == value) 
                {
                    return;
                }
                // With no current model the object joins the given one; otherwise it leaves its
                // current model and then joins the given one, if any.
                if (model == null)
                {
                    AssignThisToModel(value);
                }
                else
                {
                    RemoveThisFromModel();
                    if (value != null)
                    {
                        AssignThisToModel(value);
                    }
                }
            }
        }

        /// <summary>
        /// The model adds this object before the field is set. With SimpleModel, Add sees Model
        /// still null and sets Model back to itself. That nested call reaches Add again, which
        /// returns at once, so the field is set and properties are pushed before the outer Add
        /// stores the object and raises its event.
        /// </summary>
        private void AssignThisToModel(IModel value)
        {
            value.Add(this);
            this.model = value;
            PushMyModelToMyProperties();
        }

        /// <summary>
        /// SimpleModel.Remove clears Model, which re-enters here; its guard stops the second
        /// Remove, so storage removal and its event happen once.
        /// </summary>
        private void RemoveThisFromModel()
        {
            model.Remove(this);
            this.model = null;
        }

        public virtual void Delete()
        {
            if (model == null)
            {
                return;
            }
            RemoveThisFromModel();
        }

        private void ObserveSelfToPropagateModelMembership()
        {
            // The empty name registers for every property, with this object as both source and
            // weak listener.
            PropertyChangedEventManager.AddListener((INotifyPropertyChanged)this, this, string.Empty);
        }

        public virtual bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (e is PropertyChangedEventArgs)
            {
                PropagateModelMembership_OnPropertyChanged(sender, (PropertyChangedEventArgs)e);
            }
            // Reports the event as handled whatever its type.
            return true;
        }

        private void PropagateModelMembership_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null or empty name means every property changed, as raised by
            // IssueCarefulGlobalPropertyChangeNotification, and starts no propagation.
            if (string.IsNullOrEmpty(e.PropertyName))
            {
                return;
            }
            PropertyInfo propertyInfo = CachingPropertyInfoGetter.DefaultInstance.GetPropertyInfo(sender, e.PropertyName);
            if (propertyInfo == null)
            {
                return;
            }
            object objectValue = propertyInfo.GetValue(sender, null);
            // Only values derived from BelongsToModel take part; null and other values are left
            // alone.
            if (objectValue is BelongsToModel)
            {
                PropagateModelMembership((BelongsToModel)objectValue);
            }
        }

        private void PropagateModelMembership(BelongsToModel target)
        {
            // Example: when A has no model and B, in model M, is assigned to A's property, A joins
            // M; when A is in M and B has none, B joins M.
            if (Model == null)
            {
                PullModelFromTarget(target);
            }
            else
            {
                PushModelToTarget(target);
            }
        }

        private void PullModelFromTarget(BelongsToModel target)
        {
            if (target.Model != null)
            {
                Model = target.Model;
            }
        }

        private void PushModelToTarget(BelongsToModel target)
        {
            // A nested object already in a different model is not moved; the mismatch throws
            // instead.
            if (target.Model != null)
            {
                if (target.Model != Model)
                {
                    throw new ModelPropagationException();
                }
            }
            else
            {
                target.Model = Model;
            }
        }

        private void PushMyModelToMyProperties()
        {
            BelongsToModel belongsToModelProperty;
            // GetProperties without flags returns public properties only, so non-public properties
            // holding domain objects do not receive the model.
            foreach (PropertyInfo propertyInfo in GetType().GetProperties())
            {
                if (typeof(BelongsToModel).IsAssignableFrom(propertyInfo.PropertyType))
                {
                    belongsToModelProperty = (BelongsToModel)propertyInfo.GetValue(this, null);
                    if (belongsToModelProperty != null)
                    {
                        PushModelToTarget(belongsToModelProperty);
                    }
                }
            }
        }

        // For others to use
        protected void ContractRequiresModelMembership()
        {
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", this.GetType(), Identifier);
        }

        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj);
        }

        public override int GetHashCode()
        {
            return hashCode;
        }

        void IForceWPFViewsToCheckMyIndexPropertiesAgain.IssueCarefulGlobalPropertyChangeNotification()
        {
            // Important: Property name must be null (all)
            ((IHaveOnExtendedPropertyChangedMethod)this).OnExtendedPropertyChanged(null, ExtendedPropertyChangedEventArgs.OriginalValueOmittedForNonChange);
        }

        public virtual void SaveStateToJsonObject(JsonObject json, IJsonPopulationSettings settings)
        {
            // Metadata is written only for the outermost object; null settings, as passed by
            // ToJson, count as top level.
            if (settings == null || settings.IsTopLevelObject)
            {
                CreateUJFMetadata(json);
            }

            AutoJson.SaveStateToJsonObject(this, json, settings);
            // Written after AutoJson, so these keys always hold the identifier and the lower-cased
            // class name, e.g. BelongsToModel gives belongstomodel.
            json["_id"] = identifier;
            json["_type"] = this.GetType().Name.ToLowerInvariant();
        }

        public virtual void LoadStateFromJsonObject(JsonObject json, IJsonPopulationSettings settings)
        {
            AutoJson.LoadStateFromJsonObject(this, json, settings);
        }

        private void CreateUJFMetadata(JsonObject json)
        {
            dynamic ujf = json;
            ujf._uuid = Guid.NewGuid().ToString();
            ujf._userid = Environment.UserName;
            // Seconds since the Unix epoch in UTC, with a fractional part; _history repeats the
            // same value.
            ujf._timestamp = (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
            ujf._history = new JsonObject();
            ujf._history.timestamp = ujf._timestamp;
            ujf._history.tool = "sds";
            // The version is read from the file of the assembly that declares the runtime type,
            // which can be a subclass's assembly.
            ujf._history.version = FileVersionInfo.GetVersionInfo(GetType().Assembly.Location).ProductVersion;
        }

        public string ToJson()
        {
            // Null settings make this the top-level object, so the metadata is included.
            var targetJson = new JsonObject();
            SaveStateToJsonObject(targetJson, null);
            return SimpleJson.SerializeObject(targetJson);
        }
    }
}
