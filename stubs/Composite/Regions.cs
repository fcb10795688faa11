// Stand-in for the Composite Application Library's regions, written from this project's
// callers: named regions created on controls through adapters, filled with views that are
// registered by name before or after the region exists.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CommonServiceLocator;
using Microsoft.Practices.Composite.Regions;

namespace Microsoft.Practices.Composite
{
    /// <summary>
    /// A view that is told when its region activates it.
    /// </summary>
    public interface IActiveAware
    {
        bool IsActive { get; set; }
    }
}

namespace Microsoft.Practices.Composite.Regions
{
    public interface IRegion
    {
        string Name { get; set; }

        /// <summary>
        /// The views in the order added; the collection raises change notices.
        /// </summary>
        IEnumerable<object> Views { get; }

        object ActiveView { get; }

        /// <summary>
        /// The real library's IRegion has an ActiveViews collection and no ActiveView property or
        /// ActiveViewChanged event.
        /// </summary>
        event EventHandler ActiveViewChanged;

        void Add(object view);
        void Remove(object view);
        void Activate(object view);
    }

    public interface IRegionCollection : IEnumerable<IRegion>
    {
        /// <exception cref="KeyNotFoundException">no region has the name</exception>
        IRegion this[string regionName] { get; }

        bool ContainsRegionWithName(string regionName);

        void Add(IRegion region);
    }

    public interface IRegionManager
    {
        IRegionCollection Regions { get; }

        /// <summary>
        /// The view is resolved through the service locator when the region exists.
        /// </summary>
        IRegionManager RegisterViewWithRegion(string regionName, Type viewType);

        IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate);
    }

    /// <summary>
    /// Makes a region of a control.
    /// </summary>
    public interface IRegionAdapter
    {
        IRegion Initialize(object regionTarget, string regionName);
    }
}

namespace Microsoft.Practices.Composite.Presentation.Regions
{
    public class Region : IRegion
    {
        private readonly ObservableCollection<object> m_Views = new ObservableCollection<object>();

        public string Name { get; set; }

        public IEnumerable<object> Views
        {
            get { return m_Views; }
        }

        public object ActiveView { get; private set; }

        public event EventHandler ActiveViewChanged;

        public void Add(object view)
        {
            if (m_Views.Contains(view))
                throw new InvalidOperationException("The view is already in region " + Name + ".");
            m_Views.Add(view);
        }

        public void Remove(object view)
        {
            if (!m_Views.Remove(view))
                throw new ArgumentException("The view is not in region " + Name + ".", "view");
            if (ReferenceEquals(ActiveView, view))
                SetActiveView(null);
        }

        public void Activate(object view)
        {
            if (!m_Views.Contains(view))
                throw new ArgumentException("The view is not in region " + Name + ".", "view");
            SetActiveView(view);
        }

        private void SetActiveView(object view)
        {
            var previous = ActiveView as IActiveAware;
            if (previous != null)
                previous.IsActive = false;
            ActiveView = view;
            var current = view as IActiveAware;
            if (current != null)
                current.IsActive = true;
            var handler = ActiveViewChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }

    public class RegionManager : IRegionManager
    {
        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(OnRegionNameChanged));

        public static readonly DependencyProperty RegionManagerProperty = DependencyProperty.RegisterAttached(
            "RegionManager", typeof(IRegionManager), typeof(RegionManager),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        private readonly RegionCollection m_Regions;
        private readonly Dictionary<string, List<Func<object>>> m_RegisteredViews = new Dictionary<string, List<Func<object>>>();

        public RegionManager()
        {
            m_Regions = new RegionCollection(this);
        }

        public IRegionCollection Regions
        {
            get { return m_Regions; }
        }

        public static void SetRegionName(DependencyObject regionTarget, string regionName)
        {
            regionTarget.SetValue(RegionNameProperty, regionName);
        }

        public static string GetRegionName(DependencyObject regionTarget)
        {
            return (string)regionTarget.GetValue(RegionNameProperty);
        }

        public static void SetRegionManager(DependencyObject target, IRegionManager value)
        {
            target.SetValue(RegionManagerProperty, value);
        }

        public static IRegionManager GetRegionManager(DependencyObject target)
        {
            return (IRegionManager)target.GetValue(RegionManagerProperty);
        }

        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType)
        {
            return RegisterViewWithRegion(regionName, () => ServiceLocator.Current.GetInstance(viewType));
        }

        public IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate)
        {
            List<Func<object>> views;
            if (!m_RegisteredViews.TryGetValue(regionName, out views))
            {
                views = new List<Func<object>>();
                m_RegisteredViews.Add(regionName, views);
            }
            views.Add(getContentDelegate);
            if (m_Regions.ContainsRegionWithName(regionName))
                m_Regions[regionName].Add(getContentDelegate());
            return this;
        }

        /// <summary>
        /// Makes the region named on the control through the adapter mapped to its type, in the
        /// control's region manager or else the one the service locator holds.
        /// </summary>
        private static void OnRegionNameChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var regionName = e.NewValue as string;
            // The region is made as soon as the name is set; the real library delays creation
            // until a region manager can be found for the control, for example once the control is
            // loaded.
            if (string.IsNullOrEmpty(regionName) || !ServiceLocator.IsLocationProviderSet)
                return;
            var regionManager = GetRegionManager(target) ?? ServiceLocator.Current.GetInstance<IRegionManager>();
            var adapter = ServiceLocator.Current.GetInstance<RegionAdapterMappings>().GetMapping(target.GetType());
            regionManager.Regions.Add(adapter.Initialize(target, regionName));
        }

        private sealed class RegionCollection : IRegionCollection
        {
            private readonly RegionManager m_Owner;
            private readonly Dictionary<string, IRegion> m_Regions = new Dictionary<string, IRegion>();

            public RegionCollection(RegionManager owner)
            {
                m_Owner = owner;
            }

            public IRegion this[string regionName]
            {
                get
                {
                    IRegion region;
                    if (!m_Regions.TryGetValue(regionName, out region))
                        throw new KeyNotFoundException("No region is named " + regionName + ".");
                    return region;
                }
            }

            public bool ContainsRegionWithName(string regionName)
            {
                return m_Regions.ContainsKey(regionName);
            }

            /// <summary>
            /// Fills the new region with the views registered for its name so far.
            /// </summary>
            public void Add(IRegion region)
            {
                if (m_Regions.ContainsKey(region.Name))
                    throw new ArgumentException("Region " + region.Name + " already exists.", "region");
                m_Regions.Add(region.Name, region);
                List<Func<object>> views;
                if (m_Owner.m_RegisteredViews.TryGetValue(region.Name, out views))
                    foreach (var view in views.ToList())
                        region.Add(view());
            }

            public IEnumerator<IRegion> GetEnumerator()
            {
                return m_Regions.Values.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }

    /// <summary>
    /// Which adapter makes regions of which control type; a type without its own mapping uses
    /// the mapping of its nearest base type.
    /// </summary>
    public class RegionAdapterMappings
    {
        private readonly Dictionary<Type, IRegionAdapter> m_Mappings = new Dictionary<Type, IRegionAdapter>();

        public void RegisterMapping(Type controlType, IRegionAdapter adapter)
        {
            // A second mapping for the same type replaces the first here; the real
            // RegionAdapterMappings throws InvalidOperationException.
            m_Mappings[controlType] = adapter;
        }

        /// <exception cref="KeyNotFoundException">no mapping for the type or its bases</exception>
        public IRegionAdapter GetMapping(Type controlType)
        {
            for (var type = controlType; type != null; type = type.BaseType)
            {
                IRegionAdapter adapter;
                if (m_Mappings.TryGetValue(type, out adapter))
                    return adapter;
            }
            throw new KeyNotFoundException("No region adapter is mapped for " + controlType + ".");
        }
    }

    public abstract class RegionAdapterBase<T> : IRegionAdapter where T : class
    {
        public IRegion Initialize(object regionTarget, string regionName)
        {
            var region = CreateRegion();
            region.Name = regionName;
            Adapt(region, (T)regionTarget);
            return region;
        }

        /// <summary>
        /// Shows the region's views in the control.
        /// </summary>
        protected abstract void Adapt(IRegion region, T regionTarget);

        protected virtual IRegion CreateRegion()
        {
            return new Region();
        }
    }

    /// <summary>
    /// Lists the views as the control's items; a selector selects the active view.
    /// </summary>
    public class ItemsControlRegionAdapter : RegionAdapterBase<ItemsControl>
    {
        protected override void Adapt(IRegion region, ItemsControl regionTarget)
        {
            // The real adapter throws if the control already has items, and the library handles a
            // Selector with a separate two-way SelectorRegionAdapter; here the selection only
            // follows ActiveView.
            regionTarget.ItemsSource = region.Views;
            var selector = regionTarget as Selector;
            if (selector != null)
                region.ActiveViewChanged += (sender, e) => selector.SelectedItem = region.ActiveView;
        }
    }

    /// <summary>
    /// Shows the active view, or the last view added while none is active.
    /// </summary>
    public class ContentControlRegionAdapter : RegionAdapterBase<ContentControl>
    {
        protected override void Adapt(IRegion region, ContentControl regionTarget)
        {
            // The real adapter activates a view that is added while none is active, shows the
            // active view, and throws if the control already has content; this stub activates
            // nothing and falls back to the last view added.
            EventHandler update = (sender, e) => regionTarget.Content = region.ActiveView ?? region.Views.LastOrDefault();
            ((System.Collections.Specialized.INotifyCollectionChanged)region.Views).CollectionChanged += (sender, e) => update(sender, e);
            region.ActiveViewChanged += update;
        }
    }
}
