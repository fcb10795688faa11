/*
 * Wraps an inner property container and forwards property access, dynamic registration, validation
 * and state-change subscription to it. A derived class supplies the inner container through
 * CreatePropertyContainer, which the constructor calls once before validating it. Editing calls
 * from IEditableObject go through overridable On methods and reach the inner container only when
 * it supports editing itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using WpfRcp.PropertyModel.Core;
using WpfRcp.PropertyModel.Scope;
using WpfRcp.PropertyModel.Validation;

namespace WpfRcp.PropertyModel
{
    [Serializable]
    public abstract class DelegatePropertyContainer : IPropertyContainer, IDynamicPropertyRegistry, IValidatable,
                                                      INotifyObjectStateChanged, IEditableObject
    {
        /// <summary>
        /// Replacing the container after handlers were added leaves them on the previous one,
        /// because the event accessors forward to whichever container is current when a handler is
        /// added.
        /// </summary>
        protected IPropertyContainer Container {
            get { return this.m_Container; }
            set { this.m_Container = value; }
        }
        
        private IPropertyContainer m_Container;
        
        /// <summary>
        /// Called from the base constructor, so the override runs before the derived constructor
        /// body and cannot rely on fields assigned there.
        /// </summary>
        protected abstract IPropertyContainer CreatePropertyContainer();
        
        protected DelegatePropertyContainer()
        {
            Container = CreatePropertyContainer();
            // Validation runs once here, before any caller can read IsValid.
            Container.Validate();
        }
        
        #region Implementation of IDynamicPropertyRegistry
        
        /// <summary>
        /// Dynamic properties are registered on the inner container; this wrapper keeps no registry
        /// of its own.
        /// </summary>
        public MetaProperty RegisterDynamic(string name, Type propertyType)
        {
            return m_Container.RegisterDynamic(name, propertyType);
        }
        
        public MetaProperty RegisterDynamic(string name, Type propertyType, PropertyMetadata metadata)
        {
            return m_Container.RegisterDynamic(name, propertyType, metadata);
        }
        
        public void UnregisterDynamic(MetaProperty metaProperty)
        {
            m_Container.UnregisterDynamic(metaProperty);
        }
        
        public void UnregisterDynamic(string name)
        {
            m_Container.UnregisterDynamic(name);
        }
        
        public MetaPropertyCollection GetDynamicProperties()
        {
            return m_Container.GetDynamicProperties();
        }
        
        #endregion
        
        #region Implementation of IValidatable
        
        /// <summary>
        /// Read straight from the inner container, so it follows whatever that container currently
        /// reports.
        /// </summary>
        public bool IsValid {
            get { return m_Container.IsValid; }
        }
        
        #endregion
        
        #region Implementation of INotifyObjectStateChanged
        
        /// <summary>
        /// Handlers are added to and removed from the inner container's event; this wrapper never
        /// raises the event itself.
        /// </summary>
        event EventHandler<EventArgs> INotifyObjectStateChanged.ObjectStateChanged {
            add { m_Container.ObjectStateChanged += value; }
            remove { m_Container.ObjectStateChanged -= value; }
        }
        
        #endregion
        
        #region IPropertyContainer Members
        
        /// <summary>
        /// Reports the inner container's kind, since the wrapper has none of its own.
        /// </summary>
        public PropertyContainerType PropertyContainerType
        {
            get { return m_Container.PropertyContainerType; }
        }
        
        /// <summary>
        /// Both indexers are explicit implementations, reachable only through an IPropertyContainer
        /// reference; on the class itself, callers use GetValue and SetValue.
        /// </summary>
        object IPropertyContainer.this[MetaProperty index] {
            get { return m_Container[index]; }
            set { m_Container[index] = value; }
        }
        
        object IPropertyContainer.this[string index] {
            get { return m_Container[index]; }
            set { m_Container[index] = value; }
        }
        
        public object GetValue(MetaProperty property)
        {
            return m_Container.GetValue(property);
        }
        
        public object GetValue(string property)
        {
            return m_Container.GetValue(property);
        }
        
        public void SetValue(string property, object value)
        {
            m_Container.SetValue(property, value);
        }
        
        public void SetValue(MetaProperty metaProperty, object value)
        {
            m_Container.SetValue(metaProperty, value);
        }
        
        public void SetValue(MetaPropertyKey propertyKey, object value)
        {
            m_Container.SetValue(propertyKey, value);
        }
        
        public void ClearValue(MetaProperty metaProperty)
        {
            m_Container.ClearValue(metaProperty);
        }
        
        public void ClearValue(string property)
        {
            m_Container.ClearValue(property);
        }
        
        public bool HasDefaultValue(MetaProperty metaProperty)
        {
            return m_Container.HasDefaultValue(metaProperty);
        }
        
        public bool HasDefaultValue(string propertyName)
        {
            return m_Container.HasDefaultValue(propertyName);
        }
        
        public bool HasValidValue(string property)
        {
            return m_Container.HasValidValue(property);
        }
        
        public bool HasValidValue(MetaProperty metaProperty)
        {
            return m_Container.HasValidValue(metaProperty);
        }
        
        public void ValidateProperty(MetaProperty metaProperty)
        {
            m_Container.ValidateProperty(metaProperty);
        }
        
        public void Validate()
        {
            m_Container.Validate();
        }
        
        public MetaPropertyCollection GetProperties()
        {
            return m_Container.GetProperties();
        }
        
        public MetaProperty GetProperty(string name)
        {
            return m_Container.GetProperty(name);
        }
        
        /// <summary>
        /// Scopes are added to the inner container, and the returned scope is whatever it hands
        /// back.
        /// </summary>
        public IPropertyScope AddScope(IPropertyScope scope)
        {
            return m_Container.AddScope(scope);
        }
        
        public void RemoveScope(IPropertyScope scope)
        {
            m_Container.RemoveScope(scope);
        }
        
        /// <summary>
        /// Comparison runs on the inner container, so the target is compared with it, not with this
        /// wrapper.
        /// </summary>
        public bool ContentEquals(IPropertyContainer compareTarget)
        {
            return m_Container.ContentEquals(compareTarget);
        }
        
        public bool ContentEquals(IPropertyContainer compareTarget, params string[] propertyNames)
        {
            return m_Container.ContentEquals(compareTarget, propertyNames);
        }
        
        public bool ContentEquals(IPropertyContainer compareTarget, IEnumerable<string> propertyNames)
        {
            return m_Container.ContentEquals(compareTarget, propertyNames);
        }
        
        public TInterface GetDuck<TInterface>() where TInterface : class
        {
            return m_Container.GetDuck<TInterface>();
        }
        #endregion
        
        #region IEditableObject Members
        
        /// <summary>
        /// The explicit IEditableObject methods only dispatch to the virtual On methods, so
        /// subclasses change editing behaviour by overriding those.
        /// </summary>
        void IEditableObject.BeginEdit()
        {
            OnBeginEdit();
        }


        void IEditableObject.EndEdit()
        {
            OnEndEdit();
        }

        
        void IEditableObject.CancelEdit()
        {
            OnCancelEdit();
        }

        
        protected virtual void OnBeginEdit()
        {
            // If the inner container does not implement IEditableObject, beginning an edit does
            // nothing here.
            IEditableObject o = Container as IEditableObject;
            if (o != null) {
                o.BeginEdit();
            }
        }
        
        protected virtual void OnEndEdit()
        {
            IEditableObject o = Container as IEditableObject;
            if (o != null) {
                o.EndEdit();
            }
        }
        
        /// <summary>
        /// Cancel is forwarded like begin and end; whether changes are rolled back depends entirely
        /// on the inner container.
        /// </summary>
        protected virtual void OnCancelEdit()
        {
            IEditableObject o = Container as IEditableObject;
            if (o != null) {
                o.CancelEdit();
            }
        }
        
        #endregion
    }
}
