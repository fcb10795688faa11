using System;

namespace WpfRcp.Core.Common
{
    /// <summary>
    /// A named look of the application, loaded from a resource dictionary. Themes are equal when
    /// their names are.
    /// </summary>
    public class Theme : IEquatable<Theme>
    {
        public Theme(string name)
            : this(name, null)
        {
        }

        public Theme(string name, Uri source)
        {
            if (name == null)
                throw new ArgumentNullException("name");
            Name = name;
            Source = source;
        }

        public string Name { get; private set; }

        /// <summary>
        /// The resource dictionary of the theme; null for a theme known only by name.
        /// </summary>
        public Uri Source { get; private set; }

        /// <summary>
        /// A theme known only by its stored name.
        /// </summary>
        public static explicit operator Theme(string name)
        {
            return name == null ? null : new Theme(name);
        }

        public bool Equals(Theme other)
        {
            return !ReferenceEquals(other, null) && other.Name == Name;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Theme);
        }

        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
