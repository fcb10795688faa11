using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;

namespace WpfRcp.Core.Common
{
    [DebuggerDisplay("Path={Path}, Protocol={Protocol}, IsRoot={IsRoot}")]
    public sealed class StringPath : IEquatable<StringPath>
    {
        /// <summary>
        /// Protocol and each dot-separated segment must be one or more ASCII letters or digits.
        /// Group 2 is the first segment, group 4 captures each later segment, and group 3 is empty
        /// when there is only one segment.
        /// </summary>
        static readonly Regex m_Regex = new Regex(@"^([a-zA-Z0-9]+)://([a-zA-Z0-9]+)(\.([a-zA-Z0-9]+))*$");

        readonly int m_PathSegments;
        readonly string m_Path;
        readonly string m_Protocol;
        readonly bool m_IsRoot;
        readonly List<string> m_SubPaths;

        public StringPath(string path)
        {
            if (path == null)
                throw new ArgumentNullException("path");
            var match = m_Regex.Match(path);
            if (!match.Success)
                throw new ArgumentException("Given path is invalid.");
            m_Path = path;
            m_Protocol = match.Groups[1].Value;
            // m_IsRoot must be set before the next line, because GetSubPaths reads IsRoot. The
            // List constructor runs that iterator at once, while the match is still at hand.
            m_IsRoot = string.IsNullOrEmpty(match.Groups[3].Value);
            m_SubPaths = new List<string>(GetSubPaths(match));
            m_PathSegments = m_SubPaths.Count + 1;
        }

        public string Path { get { return m_Path; } }
        public string ParentPath
        {
            get
            {
                if (IsRoot)
                    return null;
                return m_SubPaths[m_SubPaths.Count - 1];
            }
        }
        public IEnumerable<string> SubPaths { get { return m_SubPaths.AsReadOnly(); } }
        public string Protocol { get { return m_Protocol; } }
        public bool IsRoot { get { return m_IsRoot; } }
        public int PathSegments { get { return m_PathSegments; } }

        private IEnumerable<string> GetSubPaths(Match match)
        {
            if (!IsRoot)
            {
                var groupValues = new List<string> {match.Groups[2].Value};
                foreach (Capture capture in match.Groups[4].Captures)
                    groupValues.Add(capture.Value);
                for (int i = 0; i < groupValues.Count - 1; i++)
                    yield return string.Format("{0}://{1}", Protocol, Concat(groupValues, i + 1, "."));
            }
        }

        /// <summary>
        /// Joins the first firstN items with joint. The list must hold at least one item, because
        /// strings[0] is read unconditionally.
        /// </summary>
        private static string Concat(IList<string> strings, int firstN, string joint)
        {
            var builder = new StringBuilder();
            builder.Append(strings[0]);
            for (int i = 1; i < firstN; i++)
            {
                builder.Append(joint);
                builder.Append(strings[i]);
            }
            return builder.ToString();
        }

        #region Generated code
        public bool Equals(StringPath other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Equality is an exact, case-sensitive match on the full path string.
            return Equals(other.Path, Path);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof (StringPath)) return false;
            return Equals((StringPath) obj);
        }

        public override int GetHashCode()
        {
            return Path.GetHashCode();
        }

        public static bool operator ==(StringPath left, StringPath right)
        {
            // The static object.Equals returns true when both sides are null and false when only
            // one is. Otherwise it calls the overridden Equals.
            return Equals(left, right);
        }

        public static bool operator !=(StringPath left, StringPath right)
        {
            return !Equals(left, right);
        }
        #endregion
    }
}
