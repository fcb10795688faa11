// Stand-in for Caliburn v1's presentation framework, written from this project's callers: the
// window manager shows a model's view in a window, bound to the model.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Caliburn.Core;
using Caliburn.Core.Invocation;
using Caliburn.PresentationFramework.ApplicationModel;
using CommonServiceLocator;

namespace Caliburn.PresentationFramework
{
    /// <summary>
    /// Registers the window manager, view strategy and binder, and takes the starting thread as
    /// the UI thread.
    /// </summary>
    public class PresentationFrameworkModule : CaliburnModule
    {
        private Type m_WindowManager = typeof(DefaultWindowManager);

        public PresentationFrameworkModule(IConfigurationHook hook)
            : base(hook)
        {
        }

        public PresentationFrameworkModule UsingWindowManager<T>() where T : IWindowManager
        {
            m_WindowManager = typeof(T);
            return this;
        }

        protected override IEnumerable<ComponentInfo> GetComponents()
        {
            yield return new ComponentInfo { Service = typeof(IWindowManager), Implementation = m_WindowManager };
            yield return new ComponentInfo { Service = typeof(IViewStrategy), Implementation = typeof(DefaultViewStrategy) };
            yield return new ComponentInfo { Service = typeof(IBinder), Implementation = typeof(DefaultBinder) };
        }

        protected override void Initialize()
        {
            Execute.InitializeWithUIThread();
        }
    }
}

namespace Caliburn.PresentationFramework.ApplicationModel
{
    /// <summary>
    /// A model that the window manager can show.
    /// </summary>
    public interface IPresenter
    {
    }

    /// <summary>
    /// A model that must be asked before its window closes.
    /// </summary>
    public interface ISubordinate
    {
    }

    public interface IWindowManager
    {
        /// <summary>
        /// Shows the model's view in a window. When the model is an <see cref="ISubordinate"/>,
        /// closing the window first goes through handleShutdownModel, whose completion closes it.
        /// </summary>
        void Show(object rootModel, object context, Action<ISubordinate, Action> handleShutdownModel);
    }

    public interface IViewStrategy
    {
        object GetView(object model, DependencyObject displayLocation, object context);
    }

    public interface IBinder
    {
        void Bind(object model, object view, object context);
    }

    /// <summary>
    /// A model's view is the one it holds in its View property, or else the one the container
    /// gives for the model type's name with "PresentationModel" replaced by "View".
    /// </summary>
    public class DefaultViewStrategy : IViewStrategy
    {
        private readonly IServiceLocator m_ServiceLocator;

        public DefaultViewStrategy(IServiceLocator serviceLocator)
        {
            m_ServiceLocator = serviceLocator;
        }

        public object GetView(object model, DependencyObject displayLocation, object context)
        {
            var viewProperty = model.GetType().GetProperty("View");
            var view = viewProperty == null ? null : viewProperty.GetValue(model, null);
            if (view != null)
                return view;
            var viewType = model.GetType().Assembly.GetType(model.GetType().FullName.Replace("PresentationModel", "View"));
            if (viewType == null)
                throw new InvalidOperationException("No view found for " + model.GetType() + ".");
            return m_ServiceLocator.GetInstance(viewType);
        }
    }

    /// <summary>
    /// Makes the model the data context of the view.
    /// </summary>
    public class DefaultBinder : IBinder
    {
        public void Bind(object model, object view, object context)
        {
            var element = view as FrameworkElement;
            if (element != null)
                element.DataContext = model;
        }
    }

    public class DefaultWindowManager : IWindowManager
    {
        private readonly IViewStrategy m_ViewStrategy;
        private readonly IBinder m_Binder;

        public DefaultWindowManager(IViewStrategy viewStrategy, IBinder binder)
        {
            m_ViewStrategy = viewStrategy;
            m_Binder = binder;
        }

        public virtual void Show(object rootModel, object context, Action<ISubordinate, Action> handleShutdownModel)
        {
            var window = EnsureWindow(rootModel, m_ViewStrategy.GetView(rootModel, null, context), false);
            var subordinate = rootModel as ISubordinate;
            if (subordinate != null && handleShutdownModel != null)
            {
                var completed = false;
                CancelEventHandler closing = null;
                closing = (sender, e) =>
                {
                    if (completed)
                        return;
                    e.Cancel = true;
                    handleShutdownModel(subordinate, () =>
                    {
                        completed = true;
                        window.Closing -= closing;
                        window.Close();
                    });
                };
                window.Closing += closing;
            }
            window.Show();
        }

        /// <summary>
        /// Uses the view itself when it is a window, else a new window holding it; either way
        /// bound to the model.
        /// </summary>
        protected virtual Window EnsureWindow(object model, object view, bool isDialog)
        {
            var window = view as Window;
            if (window == null)
            {
                window = new Window { Content = view, SizeToContent = SizeToContent.WidthAndHeight };
                if (isDialog)
                    window.ShowInTaskbar = false;
            }
            m_Binder.Bind(model, window, null);
            return window;
        }
    }
}
