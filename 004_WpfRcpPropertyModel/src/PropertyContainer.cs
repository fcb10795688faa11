/*
 * Stores property values through a meta property manager built for the owner, which is either the
 * capturing parent or the container itself, so metadata callbacks, transient callbacks and
 * validation always see the owner. Every write goes through SetValueCore in this order: coerce,
 * type check and store. Then, only on a real change, it hooks the property, runs the metadata
 * change callback and association sync, resets dependent transients, revalidates and raises
 * events. Validity is kept per property in a results collection and summarised in IsValid. Edit
 * transactions hold a detached clone whose writes raise nothing. Association sync ties a
 * collection change handler to each synchronized property's current collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using WpfRcp.PropertyModel.Core;
using WpfRcp.PropertyModel.Internal.Associations;
using WpfRcp.PropertyModel.Properties;
using WpfRcp.PropertyModel.Scope;
using WpfRcp.PropertyModel.Validation;

namespace WpfRcp.PropertyModel
{
    /// <summary>
    /// Base of every container: stores values through its <see cref="IMetaPropertyManager"/> and adds
    /// coercion, type checks, change notification, transient refresh, validation, association sync
    /// and edit transactions.
    /// </summary>
    [Serializable]
    public abstract class PropertyContainer : IPropertyContainer, IEditableObject, INotifyPropertyChanged
    {
        /// <summary>
        /// Built in the constructor and replaced only on an edit backup. Every value read and write
        /// goes through it.
        /// </summary>
        private IMetaPropertyManager m_Manager;
        /// <summary>
        /// The parent passed at construction, or this. Callbacks, rule arguments and metadata
        /// lookups use it instead of this.
        /// </summary>
        private IPropertyContainer m_Owner;
        private ValidationResultCollection m_ValidationResults = new ValidationResultCollection();
        /// <summary>
        /// Properties already subscribed to, so Hook never adds a second handler to the same
        /// property.
        /// </summary>
        private HashSet<IProperty> m_Hooked = new HashSet<IProperty>();
        /// <summary>
        /// Holds at most one collection change handler per synchronized property, so the handler
        /// can be detached from the old collection when the value is replaced.
        /// </summary>
        private Dictionary<MetaProperty, NotifyCollectionChangedEventHandler> m_CollectionHandlers =
            new Dictionary<MetaProperty, NotifyCollectionChangedEventHandler>();
        /// <summary>
        /// Non-null only while an edit is running on this container.
        /// </summary>
        private PropertyContainer m_EditBackup;
        /// <summary>
        /// True only on a backup clone. Its writes store values but raise no events, callbacks,
        /// sync or validation.
        /// </summary>
        private bool m_IsEditBackup;
        /// <summary>
        /// Starts true, so the first validation that finds an error raises the IsValid change.
        /// </summary>
        private bool m_IsValid = true;

        /// <summary>
        /// Initializes a container that holds the properties of its own type and validates them.
        /// </summary>
        protected PropertyContainer()
            : this(null, true)
        {
        }

        /// <summary>
        /// Initializes a container holding the properties of <paramref name="parent"/>'s type, or of its
        /// own type when parent is null.
        /// </summary>
        /// <param name="parent">The capturing parent, or null.</param>
        /// <param name="validate">Whether to validate the initial values now.</param>
        protected PropertyContainer(IPropertyContainer parent, bool validate)
        {
            // The manager is created by a virtual call before any derived constructor body has
            // run, so an override of GetMetaPropertyManagerOverride must not rely on derived
            // fields.
            m_Owner = parent ?? this;
            m_Manager = GetMetaPropertyManagerOverride(m_Owner);
            // Hooking every existing property lets their state changes reach ObjectStateChanged
            // from the start.
            foreach (var property in m_Manager.GetProperties())
                Hook(property);
            // Passing false defers validation, and IsValid then stays true until Validate or a
            // write runs it.
            if (validate)
                Validate();
        }

        /// <summary>
        /// Gets the meta property manager for the current model instance or its parent.
        /// </summary>
        protected virtual IMetaPropertyManager GetMetaPropertyManagerOverride(IPropertyContainer parent)
        {
            return new MetaPropertyManager(parent);
        }

        public PropertyContainerType PropertyContainerType
        {
            // Reports the owner's type, so a container that captures a parent reports the parent's
            // type.
            get { return PropertyContainerType.FromType(m_Owner.GetType()); }
        }

        #region Values

        public object this[MetaProperty index]
        {
            get { return GetValue(index); }
            set { SetValue(index, value); }
        }

        public object this[string index]
        {
            get { return GetValue(index); }
            set { SetValue(index, value); }
        }

        /// <summary>
        /// Returns the stored value; a transient one is computed by its callback on first read and
        /// kept until a source property changes.
        /// </summary>
        public object GetValue(MetaProperty property)
        {
            if (property == null)
                throw new ArgumentNullException("property", Resources.MetaPropertyIsNull);
            // UnsetValue marks a transient that has not been computed yet, or that was reset by a
            // change to a property it depends on.
            var value = m_Manager.GetPropertyValue(property);
            if (property.PropertyKind == MetaPropertyKind.Transient && value == MetaProperty.UnsetValue)
            {
                // A transient without a callback is cached as null. The value is written straight
                // to the manager, so caching raises no change events and skips validation.
                value = property.Callback == null ? null : property.Callback(m_Owner);
                m_Manager.SetPropertyValue(new MetaPropertyKey(property), value);
            }
            return value;
        }

        public object GetValue(string property)
        {
            // An unknown name throws MetaPropertyException here, unlike GetProperty, which returns
            // null.
            return GetValue(GetExistingProperty(property));
        }

        public void SetValue(string property, object value)
        {
            SetValue(GetExistingProperty(property), value);
        }

        /// <exception cref="MetaPropertyException">the property is read-only</exception>
        public void SetValue(MetaProperty metaProperty, object value)
        {
            if (metaProperty == null)
                throw new ArgumentNullException("metaProperty", Resources.MetaPropertyIsNull);
            SetValueCore(metaProperty, null, value);
        }

        public void SetValue(MetaPropertyKey propertyKey, object value)
        {
            if (propertyKey == null)
                throw new ArgumentNullException("propertyKey");
            SetValueCore(propertyKey.MetaProperty, propertyKey, value);
        }

        /// <summary>
        /// Puts the default value back; an attached property is removed from this container.
        /// </summary>
        public void ClearValue(MetaProperty metaProperty)
        {
            if (metaProperty == null)
                throw new ArgumentNullException("metaProperty", Resources.MetaPropertyIsNull);
            // Writing through a key reaches read-only properties too. The write runs the full
            // SetValueCore path, so events fire before an attached property is removed.
            SetValue(new MetaPropertyKey(metaProperty), m_Manager.GetDefaultValue(metaProperty, GetMetadata(metaProperty)));
            if (metaProperty.PropertyKind == MetaPropertyKind.Attached)
                m_Manager.RemoveDynamicProperty(metaProperty);
        }

        public void ClearValue(string property)
        {
            ClearValue(GetExistingProperty(property));
        }

        public bool HasDefaultValue(MetaProperty metaProperty)
        {
            // Compares through GetValue, so a transient is computed first. Static Equals treats
            // two nulls as equal.
            return Equals(GetValue(metaProperty), m_Manager.GetDefaultValue(metaProperty, GetMetadata(metaProperty)));
        }

        public bool HasDefaultValue(string propertyName)
        {
            return HasDefaultValue(GetExistingProperty(propertyName));
        }

        /// <summary>
        /// Writes through the key when one is given, else through the property, which refuses
        /// read-only properties.
        /// </summary>
        private void SetValueCore(MetaProperty metaProperty, MetaPropertyKey key, object value)
        {
            // Coercion runs before the type check, so a coerce callback can turn a value of the
            // wrong type into one that passes.
            var metadata = GetMetadata(metaProperty);
            if (metadata != null && metadata.CoerceValue != null)
                value = metadata.CoerceValue(m_Owner, value);
            // For example, null is refused for an int property but accepted for int? or string. A
            // string "5" given to an int property throws, because no conversion is attempted.
            if (value == null)
            {
                if (metaProperty.PropertyType.IsValueType && Nullable.GetUnderlyingType(metaProperty.PropertyType) == null)
                    throw new ArgumentException(Resources.ExceptionGivenValueIsNotValid, "value");
            }
            else if (!metaProperty.PropertyType.IsInstanceOfType(value))
            {
                throw new ArgumentException(Resources.ExceptionInvalidType, "value");
            }

            // The old value is read straight from the manager, so an uncomputed transient gives
            // UnsetValue rather than running its callback.
            var oldValue = m_Manager.GetPropertyValue(metaProperty);
            if (key != null)
                m_Manager.SetPropertyValue(key, value);
            else
                m_Manager.SetPropertyValue(metaProperty, value);
            // An equal value is still stored, but nothing after this line runs, so setting the
            // same value twice raises no events. On a backup clone every write stops here.
            if (m_IsEditBackup || Equals(oldValue, value))
                return;
            // Hook ignores properties already in m_Hooked, so this subscribes only a property
            // object not seen before.
            Hook(m_Manager.GetProperty(metaProperty));

            var e = new PropertyChangedEventArgs(metaProperty, oldValue, value);
            if (metadata != null)
            {
                if (metadata.PropertyChanged != null)
                    metadata.PropertyChanged(m_Owner, e);
                if (metadata.AssociationSync != null)
                    Synchronize(metaProperty, metadata.AssociationSync, oldValue, value);
            }
            // Only dependents declared for the owner's type are reset. The list is materialized
            // because it is walked twice.
            var transients = metaProperty.DependentTransientProperties
                .Where(transient => transient.OwnerType.IsInstanceOfType(m_Owner)).ToList();
            // Dependents are reset before validation and events, so any handler that reads a
            // transient gets a value recomputed from the new source.
            foreach (var transient in transients)
                m_Manager.SetPropertyValue(new MetaPropertyKey(transient), MetaProperty.UnsetValue);
            // Validation runs before the events, so PropertyChanged listeners already see the new
            // IsValid and HasValidValue.
            ValidateProperty(metaProperty);
            OnPropertyChanged(e);
            foreach (var transient in transients)
                OnPropertyChanged(new PropertyChangedEventArgs(transient.Name));
            // ObjectStateChanged is raised once per effective write, after the property and its
            // dependents have been announced.
            OnObjectStateChanged();
        }

        private MetaProperty GetExistingProperty(string name)
        {
            var metaProperty = GetProperty(name);
            if (metaProperty == null)
                throw new MetaPropertyException(Resources.ExceptionPropertyNotFound);
            return metaProperty;
        }

        /// <summary>
        /// Metadata is looked up for the owner's type, not for this container's type.
        /// </summary>
        private PropertyMetadata GetMetadata(MetaProperty metaProperty)
        {
            return metaProperty.GetMetadata(m_Owner.GetType());
        }

        public MetaPropertyCollection GetProperties()
        {
            return m_Manager.GetMetaProperties();
        }

        /// <summary>
        /// Returns null when no property has the name.
        /// </summary>
        public MetaProperty GetProperty(string name)
        {
            return m_Manager.GetMetaProperty(name);
        }

        #endregion

        #region Dynamic properties and scopes

        public MetaProperty RegisterDynamic(string name, Type propertyType)
        {
            return RegisterDynamic(name, propertyType, new PropertyMetadata());
        }

        public MetaProperty RegisterDynamic(string name, Type propertyType, PropertyMetadata metadata)
        {
            // The property is registered for the owner's type and added to this container's
            // manager, then hooked so its state changes are relayed.
            var metaProperty = PropertyManager.RegisterDynamic(name, propertyType, m_Owner.GetType(), metadata);
            m_Manager.AddDynamicProperty(metaProperty);
            Hook(m_Manager.GetProperty(metaProperty));
            return metaProperty;
        }

        public void UnregisterDynamic(MetaProperty metaProperty)
        {
            m_Manager.RemoveDynamicProperty(metaProperty);
        }

        public void UnregisterDynamic(string name)
        {
            UnregisterDynamic(GetExistingProperty(name));
        }

        public MetaPropertyCollection GetDynamicProperties()
        {
            return m_Manager.GetDynamicMetaProperties();
        }

        public IPropertyScope AddScope(IPropertyScope scope)
        {
            if (scope == null)
                throw new ArgumentNullException("scope", Resources.ExceptionScopeIsNull);
            // Returns the scope it was given, so a caller can add it and keep it in one
            // expression.
            m_Manager.AddPropertyScope(scope);
            return scope;
        }

        public void RemoveScope(IPropertyScope scope)
        {
            if (scope == null)
                throw new ArgumentNullException("scope", Resources.ExceptionScopeIsNull);
            m_Manager.RemovePropertyScope(scope);
        }

        #endregion

        #region Validation

        public bool IsValid
        {
            get { return m_IsValid; }
        }

        public bool HasValidValue(string property)
        {
            return HasValidValue(GetExistingProperty(property));
        }

        public bool HasValidValue(MetaProperty metaProperty)
        {
            return m_ValidationResults.CheckPropertyValidation(metaProperty);
        }

        /// <summary>
        /// Runs the property's rules; a value that is itself <see cref="IValidatable"/> must be valid too.
        /// </summary>
        public void ValidateProperty(MetaProperty metaProperty)
        {
            if (metaProperty == null)
                throw new ArgumentNullException("metaProperty", Resources.MetaPropertyIsNull);
            // Old results are cleared first, so results never pile up across runs and a
            // non-validatable property ends with none.
            m_ValidationResults.ClearPropertyValidation(metaProperty);
            if (metaProperty.IsValidatable)
            {
                // Reading through GetValue computes a transient before its rules run.
                var value = GetValue(metaProperty);
                var args = new ValidationArgs(m_Owner, metaProperty);
                foreach (var rule in metaProperty.ValidationRules)
                {
                    var result = rule.Validate(value, args);
                    // A rule reports success by returning null.
                    if (result != null)
                        m_ValidationResults.AddValidationResult(metaProperty, result);
                }
                var validatable = value as IValidatable;
                // An invalid nested value counts as one extra failure; its own results are not
                // copied.
                if (validatable != null && !validatable.IsValid)
                    m_ValidationResults.AddValidationResult(metaProperty, new ValidationResult(Resources.ValidationValueIsInvalid));
            }
            // Every single-property validation refreshes the overall flag across all properties.
            UpdateValidity();
        }

        public void Validate()
        {
            foreach (var metaProperty in GetProperties())
                ValidateProperty(metaProperty);
        }

        private void UpdateValidity()
        {
            // IsValid and ObjectStateChanged fire only when the aggregate flips. For example, they
            // fire going from true to false when the first failing property appears, but not for
            // each further failure.
            var isValid = GetProperties().All(m_ValidationResults.CheckPropertyValidation);
            if (isValid == m_IsValid)
                return;
            m_IsValid = isValid;
            OnPropertyChanged(new PropertyChangedEventArgs("IsValid"));
            OnObjectStateChanged();
        }

        #endregion

        #region Comparison and duck typing

        public bool ContentEquals(IPropertyContainer compareTarget)
        {
            // Compares every property of this container by name. Properties that only the target
            // has are ignored.
            return ContentEquals(compareTarget, GetProperties().Select(p => p.Name));
        }

        public bool ContentEquals(IPropertyContainer compareTarget, params string[] propertyNames)
        {
            return ContentEquals(compareTarget, (IEnumerable<string>)propertyNames);
        }

        /// <summary>
        /// Values that are <see cref="IContentComparable"/> compare by content, others by Equals.
        /// </summary>
        public bool ContentEquals(IPropertyContainer compareTarget, IEnumerable<string> propertyNames)
        {
            // An empty name list gives true. A name the target lacks gives false, while a name
            // this container lacks throws MetaPropertyException from GetValue.
            if (compareTarget == null)
                return false;
            foreach (var name in propertyNames)
            {
                if (compareTarget.GetProperty(name) == null)
                    return false;
                var value = GetValue(name);
                var other = compareTarget.GetValue(name);
                var comparable = value as IContentComparable;
                // Any non-zero CompareContentTo result counts as different. A null value on this
                // side falls back to static Equals.
                if (comparable != null ? comparable.CompareContentTo(other) != 0 : !Equals(value, other))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns this container when it implements the interface, else a proxy whose property
        /// accessors read and write the container's properties of the same names.
        /// </summary>
        public TInterface GetDuck<TInterface>() where TInterface : class
        {
            // Checks the owner, so a capturing container returns its parent when the parent
            // implements the interface.
            var direct = m_Owner as TInterface;
            if (direct != null)
                return direct;
            // DispatchProxy.Create needs TInterface to be an interface and returns an instance
            // derived from DuckProxy, which the cast through object relies on.
            var duck = DispatchProxy.Create<TInterface, DuckProxy>();
            ((DuckProxy)(object)duck).Container = m_Owner;
            return duck;
        }

        /// <summary>
        /// Maps an interface onto a container by member name.
        /// </summary>
        private class DuckProxy : DispatchProxy
        {
            internal IPropertyContainer Container { get; set; }

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                if (Container == null)
                    throw new InvalidOperationException(Resources.ExceptionProxyInvalidState);
                // Property accessors map by name: get_Title reads the Title property and set_Title
                // writes args[0]. An unknown name throws MetaPropertyException from the container.
                if (targetMethod.IsSpecialName && targetMethod.Name.StartsWith("get_"))
                    return Container.GetValue(targetMethod.Name.Substring(4));
                if (targetMethod.IsSpecialName && targetMethod.Name.StartsWith("set_"))
                {
                    Container.SetValue(targetMethod.Name.Substring(4), args[0]);
                    return null;
                }
                // Other members, including event accessors, go to a public method on the container
                // with the same name and exactly the same parameter types. If none exists,
                // NotSupportedException is thrown.
                var method = Container.GetType().GetMethod(targetMethod.Name,
                    targetMethod.GetParameters().Select(p => p.ParameterType).ToArray());
                if (method == null)
                    throw new NotSupportedException(targetMethod.Name);
                return method.Invoke(Container, args);
            }
        }

        #endregion

        #region Association sync

        /// <summary>
        /// Whether an association sync of the property is running on this container.
        /// </summary>
        internal bool IsSynchronizing(MetaProperty metaProperty)
        {
            return GetSynchronizable(metaProperty).IsSynchronizing;
        }

        /// <summary>
        /// Marks the property as synchronizing until the result is disposed.
        /// </summary>
        internal IDisposable BlockSynchronizationReentrency(MetaProperty metaProperty)
        {
            return new SynchronizationBlock(GetSynchronizable(metaProperty));
        }

        private ISynchronizable GetSynchronizable(MetaProperty metaProperty)
        {
            // Only permanent properties carry a synchronization flag. The manager's property
            // object is expected to implement ISynchronizable, or the cast throws.
            if (metaProperty.PropertyKind != MetaPropertyKind.Permanent)
                throw new MetaPropertyException(Resources.SynchronizationOnNonPermanentProperty);
            return (ISynchronizable)m_Manager.GetProperty(metaProperty);
        }

        private void Synchronize(MetaProperty metaProperty, AssociationSync sync, object oldValue, object newValue)
        {
            var otherSide = sync.OtherSideProperty;
            // Many-to-one passes old and new as containers; a value that is not a
            // PropertyContainer arrives as null.
            if (sync.SyncType == SyncType.ManyToOne)
            {
                ManyToOneAssocSync.UpdateOneSide(this, metaProperty, otherSide, oldValue as PropertyContainer,
                    newValue as PropertyContainer);
                return;
            }

            NotifyCollectionChangedEventHandler handler;
            // The stored handler was attached to the previous value, so it is detached from
            // oldValue before the new collection is wired.
            if (m_CollectionHandlers.TryGetValue(metaProperty, out handler))
            {
                ((INotifyCollectionChanged)oldValue).CollectionChanged -= handler;
                m_CollectionHandlers.Remove(metaProperty);
            }
            if (sync.SyncType == SyncType.OneToMany)
            {
                // Old items are unlinked from this owner before the new items are linked.
                OneToManyAssocSync.UnsynchronizeManySide(this, metaProperty, otherSide, oldValue);
                OneToManyAssocSync.ResynchronizeManySide(this, metaProperty, otherSide, newValue);
                handler = (sender, e) => OneToManyAssocSync.UpdateManySide(this, metaProperty, otherSide, e);
            }
            else
            {
                // Many-to-many relinks the other side from the new value.
                ManyToManyAssocSync.ResynchronizeOtherSide(this, metaProperty, otherSide, newValue);
                handler = (sender, e) => ManyToManyAssocSync.UpdateOtherSide(this, metaProperty, otherSide, e);
            }
            // Only a collection that raises change notifications gets a handler. The handler
            // captures this container and the property, so later adds and removes keep the other
            // side in step.
            var notifying = newValue as INotifyCollectionChanged;
            if (notifying != null)
            {
                notifying.CollectionChanged += handler;
                m_CollectionHandlers.Add(metaProperty, handler);
            }
        }

        private sealed class SynchronizationBlock : IDisposable
        {
            private readonly ISynchronizable m_Target;

            public SynchronizationBlock(ISynchronizable target)
            {
                m_Target = target;
                // The flag is a plain bool, so disposing any block for the property clears it.
                m_Target.IsSynchronizing = true;
            }

            public void Dispose()
            {
                m_Target.IsSynchronizing = false;
            }
        }

        #endregion

        #region Edit transactions

        /// <summary>
        /// Keeps a copy of the values, which CancelEdit restores.
        /// </summary>
        /// <exception cref="InvalidOperationException">an edit is already running</exception>
        public void BeginEdit()
        {
            // An edit cannot be nested, and a backup cannot start one.
            if (m_EditBackup != null || m_IsEditBackup)
                throw new InvalidOperationException(Resources.ExceptionBeginEdit);
            // MemberwiseClone copies field references, so every shared part that could echo back
            // into the original is replaced: a fresh manager, hook set, handler map and result
            // collection, and no event subscribers.
            var backup = (PropertyContainer)MemberwiseClone();
            backup.m_IsEditBackup = true;
            // A self-owned container gets a backup that owns itself; a captured one keeps the
            // parent as its owner.
            backup.m_Manager = backup.GetMetaPropertyManagerOverride(m_Owner == this ? backup : m_Owner);
            backup.m_Hooked = new HashSet<IProperty>();
            backup.m_CollectionHandlers = new Dictionary<MetaProperty, NotifyCollectionChangedEventHandler>();
            backup.m_ValidationResults = new ValidationResultCollection();
            backup.PropertyChanged = null;
            backup.ObjectStateChanged = null;
            // Values are copied into the backup, where m_IsEditBackup keeps the writes silent.
            PropertyMapper.CopyProperties(this, backup);
            m_EditBackup = backup;
        }

        /// <exception cref="InvalidOperationException">no edit is running</exception>
        public void CancelEdit()
        {
            var backup = TakeEditBackup(Resources.ExceptionCancelEdit);
            // The backup is taken off the container before its values are copied back.
            PropertyMapper.RestoreProperties(backup, this);
        }

        /// <exception cref="InvalidOperationException">no edit is running</exception>
        public void EndEdit()
        {
            // Committing only drops the backup, because the edited values are already stored.
            TakeEditBackup(Resources.ExceptionEndEdit);
        }

        private PropertyContainer TakeEditBackup(string error)
        {
            var backup = m_EditBackup;
            if (backup == null)
                throw new InvalidOperationException(error);
            m_EditBackup = null;
            return backup;
        }

        #endregion

        #region Notification

        /// <summary>
        /// Subscribers are not serialized with the container.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        [field: NonSerialized]
        public event EventHandler<EventArgs> ObjectStateChanged;

        protected virtual void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Copying the delegate first means a handler removed on another thread cannot null it
            // between the check and the call.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnObjectStateChanged()
        {
            var handler = ObjectStateChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Listens to a property whose value relays its own state changes.
        /// </summary>
        private void Hook(IProperty property)
        {
            var notifying = property as INotifyObjectStateChanged;
            // Only properties that raise their own state changes are subscribed, and each at most
            // once.
            if (notifying != null && m_Hooked.Add(property))
                notifying.ObjectStateChanged += OnPropertyObjectStateChanged;
        }

        private void OnPropertyObjectStateChanged(object sender, EventArgs e)
        {
            var metaProperty = ((IProperty)sender).MetaProperty;
            var metadata = GetMetadata(metaProperty);
            // Only properties with the RevalidatesOnStateChanged option are revalidated, but the
            // state change is relayed either way.
            if (metadata != null && metadata.ContainsOption(PropertyOptions.RevalidatesOnStateChanged))
                ValidateProperty(metaProperty);
            OnObjectStateChanged();
        }

        #endregion
    }
}
