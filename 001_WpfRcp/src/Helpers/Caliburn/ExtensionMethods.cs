/*
 * Adds a fluent configuration call that starts the extended Caliburn module from a configuration
 * hook and a shell factory.
 */
using System;
using System.Windows;
using Caliburn.Core;

namespace WpfRcp.Helpers.Caliburn
{
    public static class ExtensionMethods
    {
        public static ExtendedCompositeApplicationLibraryModule WithExtendedCompositeApplicationLibrary(this IConfigurationHook hook, Func<DependencyObject> createShell)
        {
            return new ExtendedCompositeApplicationLibraryModule(hook, createShell);
        }
    }
}
