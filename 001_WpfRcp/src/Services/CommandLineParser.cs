using System;
using System.Collections.Generic;
using WpfRcp.Core.Services;

namespace WpfRcp.Services
{
    /// <summary>
    /// Reads the switches of the command line into the settings: /nosplash (or -nosplash) starts
    /// without the splash screen. Other arguments are ignored.
    /// </summary>
    public class CommandLineParser : ICommandLineParser
    {
        private readonly IApplicationSettings m_Settings;

        public CommandLineParser(IApplicationSettings settings)
        {
            m_Settings = settings;
        }

        public void Parse(IList<string> args)
        {
            foreach (var arg in args)
            {
                var name = arg.TrimStart('/', '-');
                if (name.Length < arg.Length && string.Equals(name, "nosplash", StringComparison.OrdinalIgnoreCase))
                    m_Settings.NoSplash = true;
            }
        }
    }
}
