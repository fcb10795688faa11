using System.Windows.Controls;
using Microsoft.Practices.Composite.Presentation.Regions;
using Microsoft.Practices.Composite.Regions;
using WpfRcp.Core.Common;

namespace WpfRcp.Helpers.CompositePresentation
{
    /// <summary>
    /// Shows a region's views ordered by their group and position, with a separator between
    /// groups, as menus do.
    /// </summary>
    public class GroupingItemsControlRegionAdapter : RegionAdapterBase<ItemsControl>
    {
        protected override void Adapt(IRegion region, ItemsControl regionTarget)
        {
            regionTarget.ItemsSource = new GroupingViewsCollection(region.Views, typeof(Separator));
        }
    }
}
