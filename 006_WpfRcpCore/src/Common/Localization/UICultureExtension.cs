/*
 * Markup extension that supplies the XmlLanguage for the current UI culture's IETF tag. Every
 * instance shares one static manager created with AutoUpdate, so UpdateAllTargets re-evaluates all
 * targets, for example after the UI culture changes.
 */
namespace WpfRcp.Core.Common.Localization {
    using System.Windows.Markup;

    [MarkupExtensionReturnType(typeof(XmlLanguage))]
    public class UICultureExtension : ManagedMarkupExtension {
        private static MarkupExtensionManager m_MarkupManager = new MarkupExtensionManager(MarkupExtensionManagerOptions.AutoUpdate);

        public UICultureExtension() : base(m_MarkupManager) {

        }

        protected override object GetValue(object targetObject) {
            // The value is computed on each evaluation, so it reflects whatever
            // CultureManager.UICulture is at update time.
            return XmlLanguage.GetLanguage(CultureManager.UICulture.IetfLanguageTag);
        }

        public static MarkupExtensionManager MarkupManager {
            get {
                return m_MarkupManager;
            }
        }

        public static void UpdateAllTargets() {
            m_MarkupManager.UpdateAllTargets();
        }
    }
}
