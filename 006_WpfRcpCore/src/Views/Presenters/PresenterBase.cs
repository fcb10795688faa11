/*
 * Provides a base for presenters that hold a view which can be assigned once. Assigning it raises
 * a change notification and then calls the overridable Initialize hook. Change notifications take
 * either a property name string or an expression that GetPropertyName turns into a name. Disposal
 * runs the overridable Dispose(bool) hook once, under a lock on the presenter, while the finalizer
 * passes false.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using WpfRcp.Core.Common;


namespace WpfRcp.Core.Views.Presenters
{
    /// <summary> 
    /// 프리젠터가 상속해서 쓰는 클래스
    /// </summary>
    public abstract class PresenterBase<TView> : INotifyPropertyChanged, IDisposable
        where TView : class
    {
        private TView m_View;
        public TView View
        {
            get { return m_View; }
            set
            {
                // A null assignment leaves the field null, so only the first non-null view blocks
                // later sets.
                if (m_View != null)
                {
                    throw new InvalidOperationException("View can only be set once.");
                }
                m_View = value;
                // Listeners learn of the new view before Initialize runs, so they may see it
                // before the presenter has set itself up.
                OnPropertyChanged((PresenterBase<TView> t) => t.View);
                this.Initialize();
            }
        }
        protected virtual void Initialize() { }


        /// <summary>
        /// 프로퍼티가 변경되었을 때 발생하는 이벤트
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 프로퍼티가 변경되었을 때 발생한 이벤트를 처리
        /// </summary>
        /// <param name="property">프로퍼티 이름</param>
        protected virtual void OnPropertyChanged(string property)
        {
            // With no subscribers nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        protected void OnPropertyChanged<T>(Expression<Func<T, object>> property)
        {
            OnPropertyChanged(typeof(T).GetPropertyName(property));
        }

        #region Disposable
        private bool m_Disposed;
        /// <summary>
        /// 프리젠터가 폐기되는지 여부
        /// </summary>
        public bool Disposed
        {
            get { lock (this) { return this.m_Disposed; } }
        }

        public void Dispose()
        {
            lock (this)
            {
                if (!m_Disposed)
                {
                    // The flag is set after the hook and inside the lock, so a second Dispose call
                    // skips the hook.
                    Dispose(true);
                    this.m_Disposed = true;

                    // After an explicit Dispose the finalizer no longer runs, so Dispose(false)
                    // comes only from presenters that were never disposed.
                    GC.SuppressFinalize(this);
                }
            }
        }

        protected virtual void Dispose(bool disposing) { }
        #endregion

        #region CODE ANALYSIS Rules Helper
        [System.Diagnostics.Conditional("DEBUG")]
        private void CleanupDebugInfo()
        {
            string.Format("Finalizing {0} ({1})", GetType(), this.GetHashCode());
        }
        #endregion
        #region Destructor
        ~PresenterBase()
        {
            Dispose(false);
        }
        #endregion
    }
}
