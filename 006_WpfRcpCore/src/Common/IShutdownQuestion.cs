/*
 * Asks a yes/no question; [InheritedExport] makes every implementing type a MEF export under this
 * interface.
 */
using System.ComponentModel.Composition;

namespace WpfRcp.Core.Common
{
    [InheritedExport]
    public interface IShutdownQuestion
    {
        bool Ask();
    }
}
