using System;

namespace WpfRcp.PropertyModel
{
	/// <summary>
	/// Defines the synchronization mode between related entities
	/// </summary>
    [Serializable]
	public enum SyncType
	{
    /// <summary>
    /// Indicates that only the value that is assigned to the owning <see cref="MetaProperty"/> is synced with
    /// related (target) <see cref="ISynchronizable"/> containers.
    /// </summary>
    ManyToOne,
    /// <summary>
    /// Indicates that the value assignments to related (target) <see cref="ISynchronizable"/>
    /// containers are assigned to the owning <see cref="MetaProperty"/> of the target container
    /// </summary>
    OneToMany,
    /// <summary>
    /// Indicates that both sides are synchronized.
    /// </summary>
    ManyToMany
	}
}
