using System.Collections.Generic;

namespace WpfRcp.Core.Services
{
    /// <summary>
    /// Parses command-line arguments.
    /// </summary>
    public interface ICommandLineParser
    {
        /// <summary>
        /// Parses the specified args.
        /// </summary>
        /// <param name="args">The args.</param>
        void Parse(IList<string> args);
    }
}
