namespace WpfRcp.Core.Common.Extensions {
    using System;
    using Microsoft.Practices.Composite.Presentation.Regions;
    using Microsoft.Practices.Composite.Regions;

    public static class RegionManagerExtensions {
        /// <summary>
        /// Attaches a new <see cref="IRegion" /> to a region target control if the <see cref="Region"/> does not exist otherwise throwns an <see cref="ArgumentException" />.
        /// </summary>
        /// <param name="regionManager">The <see cref="IRegionManager" /> to attach the <see cref="IRegion" /> in.</param>
        /// <param name="regionTarget">The region target object.</param>
        /// <param name="regionName">Name of the region to set in the region manager.</param>
        public static void AttachNewRegion(this IRegionManager regionManager, object regionTarget, string regionName) {
            // The name check runs before any attached property is set, so a duplicate name leaves
            // the target untouched.
            if (regionManager.Regions.ContainsRegionWithName(regionName)) {
                throw new ArgumentException( "Region already exists.", regionName);
            }
            // regionTarget must be a DependencyObject; anything else throws InvalidCastException
            // here.
            RegionManager.SetRegionManager((System.Windows.DependencyObject)regionTarget, regionManager);
            RegionManager.SetRegionName((System.Windows.DependencyObject)regionTarget, regionName);
        }
    }
}
