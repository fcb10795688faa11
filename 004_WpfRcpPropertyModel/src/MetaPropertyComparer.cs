using System.Collections.Generic;

namespace WpfRcp.PropertyModel
{
    /// <summary>
    /// Comparers for <see cref="MetaProperty"/> other than its own equality.
    /// </summary>
    public static class MetaPropertyComparer
    {
        /// <summary>
        /// Treats two meta-properties as equal when their names are equal.
        /// </summary>
        public static readonly IEqualityComparer<MetaProperty> NameComparer = new NameEqualityComparer();

        private sealed class NameEqualityComparer : IEqualityComparer<MetaProperty>
        {
            public bool Equals(MetaProperty x, MetaProperty y)
            {
                if (ReferenceEquals(x, y))
                    return true;
                if (x == null || y == null)
                    return false;
                return x.Name == y.Name;
            }

            public int GetHashCode(MetaProperty obj)
            {
                return obj.Name == null ? 0 : obj.Name.GetHashCode();
            }
        }
    }
}
