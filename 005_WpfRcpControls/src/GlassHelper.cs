using System;
using System.Runtime.InteropServices;

namespace WpfRcp.Helpers
{
    /// <summary>
    /// Asks the desktop window manager whether glass composition is on.
    /// </summary>
    public static class GlassHelper
    {
        [DllImport("dwmapi.dll", PreserveSig = true)]
        private static extern int DwmIsCompositionEnabled(out bool enabled);

        /// <summary>
        /// False where there is no desktop window manager.
        /// </summary>
        public static bool IsGlassEnabled
        {
            get
            {
                try
                {
                    bool enabled;
                    return DwmIsCompositionEnabled(out enabled) == 0 && enabled;
                }
                catch (DllNotFoundException)
                {
                    return false;
                }
                catch (EntryPointNotFoundException)
                {
                    return false;
                }
            }
        }
    }
}
