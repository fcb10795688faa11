/*
 * Option bits for properties; each value is a distinct power of two, so options combine.
 */
using System;

namespace WpfRcp.PropertyModel
{
    [Flags]
    public enum PropertyOptions
    {
		None = 0,
        Matchable = 1,
		ThrowsOnValidationError = 2,
		RevalidatesOnStateChanged = 4,
		NonSerializable = 8,
		UIVisible = 16
	}
}
