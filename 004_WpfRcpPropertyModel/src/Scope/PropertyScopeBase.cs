using System;
using System.Collections.Generic;
using System.Threading;
using WpfRcp.PropertyModel.Properties;

namespace WpfRcp.PropertyModel.Scope
{
    /// <summary>
    /// Serves as a base class for a scope that can manage a <see cref="PropertyValue"/>.
    /// </summary>
    [Serializable]
    public abstract class PropertyScopeBase : IPropertyScope, INotifyScopeChanged, IDisposable
    {
        private bool m_Disposed = false;
        /// <summary>
        /// Listeners are not serialized; a deserialized scope starts with none, while the disposed
        /// flag is kept.
        /// </summary>
        [NonSerialized]
        private EventHandler<ScopeChangedEventArgs> m_ScopeChanged;

        /// <summary>
        /// See <see cref="IPropertyScope.GetDynamicProperties"/>
        /// </summary>
        public abstract WpfRcp.PropertyModel.MetaPropertyCollection GetDynamicProperties(IPropertyContainer container);

        /// <summary>
        /// Indicates whether the scope is sealed.
        /// </summary>
        public bool IsSealed { get; private set; }

        /// <summary>
        /// See <see cref="IPropertyScope.Seal"/>
        /// </summary>
        public void Seal()
        {
            // The disposed check comes first, so a scope that is both disposed and sealed reports
            // disposal.
            if (Disposed)
            {
                throw new ObjectDisposedException(Resources.ExceptionObjectAlreadyDisposed);
            }
            if (IsSealed)
            {
                // Sealing twice is an error rather than a no-op.
                throw new PropertyScopeException(Resources.ExceptionPropertyScopeSealed);
            }
            IsSealed = true;
        }

        /// <summary>
        /// Finalizer that releases resources when the scope was not disposed.
        /// </summary>
        ~PropertyScopeBase()
        {
            Dispose(false);
        }

        #region IDisposable Members
        /// <summary>
        /// See <see cref="M:IDisposable.Dispose"/>
        /// </summary>
        public void Dispose()
        {
            lock (this)
            {
                if (!m_Disposed)
                {
                    // The flag is set only after the override returns, so if it throws, the scope
                    // still counts as undisposed and the finalizer stays registered.
                    Dispose(true);
                    m_Disposed = true;
                    // After a completed Dispose the finalizer is skipped, so Dispose(false) runs
                    // only for scopes that were never disposed.
                    GC.SuppressFinalize(this);
                }
            }
        }
        /// <summary>
        /// Flag to indicate if object has been disposed or not.
        /// </summary>
        protected bool Disposed
        {
            get
            {
                bool disposed;
                lock (this)
                {
                    disposed = m_Disposed;
                }
                return disposed;
            }
        }
        /// <summary>
        /// Use this method to dispose any allocated resources.
        /// </summary>
        /// <param name="disposing">True if disposing, otherwise False</param>
        protected virtual void Dispose(bool disposing)
        {
        }
        #endregion

        #region INotifyScopeChanged Members
        /// <summary>
        /// See <see cref="WpfRcp.PropertyModel.Scope.INotifyScopeChanged.ScopeChanged"/>
        /// </summary>
        public event EventHandler<ScopeChangedEventArgs> ScopeChanged
        {
            add
            {
                EventHandler<ScopeChangedEventArgs> original, exchanged;
                original = m_ScopeChanged;
                do
                {
                    exchanged = original;
                    // Retry until no other thread has swapped the field between the read and the
                    // exchange, so concurrent subscriptions are never lost. Combining with a null
                    // list yields just the new handler.
                    original = Interlocked.CompareExchange(ref m_ScopeChanged, (EventHandler<ScopeChangedEventArgs>)Delegate.Combine(exchanged, value), exchanged);
                } while (original != exchanged);
            }
            remove
            {
                EventHandler<ScopeChangedEventArgs> original, exchanged;
                original = m_ScopeChanged;
                do
                {
                    exchanged = original;
                    // Same retry loop as add. Removing the last handler leaves the field null,
                    // which the null check when raising relies on.
                    original = Interlocked.CompareExchange(ref m_ScopeChanged, (EventHandler<ScopeChangedEventArgs>)Delegate.Remove(exchanged, value), exchanged);
                } while (original != exchanged);
            }
        }

        /// <summary>
        /// Invokes the <see cref="ScopeChanged"/> event.
        /// </summary>
        /// <param name="newProperty">The new <see cref="MetaProperty"/></param>
        /// <param name="oldProperty">The old <see cref="MetaProperty"/></param>
        /// <param name="registrationType">The <see cref="System.Type"/> that has the <see cref="MetaProperty"/>.</param>
        protected virtual void OnScopeChanged(MetaProperty newProperty, MetaProperty oldProperty, Type registrationType)
        {
            var handler = m_ScopeChanged;
            if (handler != null)
            {
                handler(this, new ScopeChangedEventArgs(newProperty, oldProperty, registrationType));
            }
        }
        #endregion
    }
}
