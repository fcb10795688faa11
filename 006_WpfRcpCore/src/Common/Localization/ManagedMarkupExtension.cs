using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Markup;

namespace WpfRcp.Core.Common.Localization
{
    /// <summary>
    /// A markup extension whose targets its manager can update later, for example after the
    /// culture changed.
    /// </summary>
    public abstract class ManagedMarkupExtension : MarkupExtension
    {
        private readonly List<WeakReference> m_Targets = new List<WeakReference>();
        private DependencyProperty m_TargetProperty;

        protected ManagedMarkupExtension(MarkupExtensionManager manager)
        {
            manager.Register(this);
        }

        /// <summary>
        /// The value for the target.
        /// </summary>
        protected abstract object GetValue(object targetObject);

        public bool IsTargetAlive
        {
            get { return m_Targets.Any(t => t.IsAlive); }
        }

        /// <summary>
        /// Remembers a dependency property target; inside a template the extension itself is
        /// returned, to be provided again for each instance.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var target = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            if (target == null)
                return GetValue(null);
            if (target.TargetObject != null && !(target.TargetObject is DependencyObject))
                return this;
            var property = target.TargetProperty as DependencyProperty;
            if (target.TargetObject != null && property != null)
            {
                m_TargetProperty = property;
                m_Targets.Add(new WeakReference(target.TargetObject));
            }
            return GetValue(target.TargetObject);
        }

        public void UpdateTargets()
        {
            foreach (var reference in m_Targets.ToList())
            {
                var target = reference.Target as DependencyObject;
                if (target != null)
                    target.SetValue(m_TargetProperty, GetValue(target));
            }
        }
    }
}
