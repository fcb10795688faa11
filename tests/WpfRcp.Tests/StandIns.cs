/*
 * Implements IContainerFacade, IRegionManager, IRegionCollection, IView and IShell without doing
 * any WPF work. FixedContainer resolves only instances supplied through With, the region manager
 * records content delegates by region name, and the view classes count their Show and Close calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Practices.Composite.Regions;
using WpfRcp.Core.Services;

namespace WpfRcp.Tests
{
    // Stand-ins for what the WPF shell provides at run time.

    /// <summary>A container facade over fixed instances.</summary>
    public class FixedContainer : IContainerFacade
    {
        /// <summary>
        /// The key is the generic type given to With, so Resolve&lt;T&gt; finds only an instance
        /// registered under exactly that T. A missing type throws KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<Type, object> m_Instances = new Dictionary<Type, object>();

        public FixedContainer With<T>(T instance)
        {
            // Calling With again for the same T replaces the earlier instance. The method returns
            // this so calls can be chained.
            m_Instances[typeof(T)] = instance;
            return this;
        }

        /// <summary>
        /// Register does nothing, so resolution depends only on instances added through With.
        /// </summary>
        public void Register<TFrom, TTo>() where TTo : TFrom
        {
        }

        public void Register<TFrom, TTo>(LifetimePolicy lifetimePolicy) where TTo : TFrom
        {
        }

        public T Resolve<T>()
        {
            return (T)m_Instances[typeof(T)];
        }
    }

    /// <summary>Records the views registered per region name; regions are added by the test.</summary>
    public class RecordingRegionManager : IRegionManager
    {
        /// <summary>
        /// Every call is kept in order, duplicates included. The delegates are stored here and
        /// never invoked.
        /// </summary>
        public readonly List<KeyValuePair<string, Func<object>>> Registered = new List<KeyValuePair<string, Func<object>>>();
        private readonly StandInRegions m_Regions = new StandInRegions();

        public IRegionCollection Regions
        {
            get { return m_Regions; }
        }

        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType)
        {
            // Only the delegate overload is supported; registering by view type always throws.
            throw new NotSupportedException();
        }

        public IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate)
        {
            Registered.Add(new KeyValuePair<string, Func<object>>(regionName, getContentDelegate));
            return this;
        }
    }

    public class StandInRegions : IRegionCollection
    {
        private readonly Dictionary<string, IRegion> m_Regions = new Dictionary<string, IRegion>();

        public IRegion this[string regionName] { get { return m_Regions[regionName]; } }
        public bool ContainsRegionWithName(string regionName) { return m_Regions.ContainsKey(regionName); }
        /// <summary>
        /// Regions are keyed by their Name, so adding a second region with the same name throws.
        /// The indexer throws when the name is missing.
        /// </summary>
        public void Add(IRegion region) { m_Regions.Add(region.Name, region); }
        public IEnumerator<IRegion> GetEnumerator() { return m_Regions.Values.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}

namespace WpfRcp.Tests
{
    using System.ComponentModel;
    using WpfRcp.Controls;
    using WpfRcp.Core.Views;

    /// <summary>A window-like view that records how it was shown.</summary>
    public class StandInView : IView
    {
        /// <summary>
        /// Shown counts calls to both Show and ShowDialog. ShowDialog always returns true unless a
        /// subclass overrides it.
        /// </summary>
        public int Shown;
        public int ClosedCount;
        public object Owner;

        public bool IsMaximized { get; set; }
        public double Top { get; set; }
        public double Left { get; set; }
        public event EventHandler Closed;
        public event CancelEventHandler Closing;
        public void Show() { Shown++; }
        public virtual bool? ShowDialog() { Shown++; return true; }

        public void Close()
        {
            ClosedCount++;
            // Closing is raised before Closed, and Closed is raised even if a handler sets Cancel.
            if (Closing != null) Closing(this, new CancelEventArgs());
            if (Closed != null) Closed(this, EventArgs.Empty);
        }

        /// <summary>
        /// The property is write-only and keeps the last value in Owner.
        /// </summary>
        public object ViewOwner { set { Owner = value; } }
        public bool Focus() { return true; }
    }

    public class StandInShell : StandInView, IShell
    {
        /// <summary>
        /// The full-screen flag is discarded, and GetTabMenuItemInstance always returns null.
        /// </summary>
        public bool IsFullScreen { set { } }
        public double Width { get; set; }
        public double Height { get; set; }
        public ITabMenuItem GetTabMenuItemInstance(string regionName) { return null; }
    }
}
