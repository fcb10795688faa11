using System;
using System.Collections.Generic;

namespace WpfRcp.Core.Common.Localization
{
    public enum MarkupExtensionManagerOptions
    {
        None,

        /// <summary>
        /// Update all targets when the UI culture changes.
        /// </summary>
        AutoUpdate
    }

    /// <summary>
    /// Keeps the managed markup extensions of one kind, so that their targets can be updated
    /// together.
    /// </summary>
    public class MarkupExtensionManager
    {
        private readonly List<WeakReference> m_Extensions = new List<WeakReference>();

        public MarkupExtensionManager(MarkupExtensionManagerOptions options)
        {
            if (options == MarkupExtensionManagerOptions.AutoUpdate)
                CultureManager.UICultureChanged += (sender, e) => UpdateAllTargets();
        }

        internal void Register(ManagedMarkupExtension extension)
        {
            lock (m_Extensions)
                m_Extensions.Add(new WeakReference(extension));
        }

        /// <summary>
        /// Gives every live target its value again and forgets extensions whose targets are gone.
        /// </summary>
        public void UpdateAllTargets()
        {
            List<ManagedMarkupExtension> extensions = new List<ManagedMarkupExtension>();
            lock (m_Extensions)
            {
                m_Extensions.RemoveAll(r => { var e = r.Target as ManagedMarkupExtension; return e == null || !e.IsTargetAlive; });
                foreach (var reference in m_Extensions)
                {
                    var extension = reference.Target as ManagedMarkupExtension;
                    if (extension != null)
                        extensions.Add(extension);
                }
            }
            foreach (var extension in extensions)
                extension.UpdateTargets();
        }
    }
}
