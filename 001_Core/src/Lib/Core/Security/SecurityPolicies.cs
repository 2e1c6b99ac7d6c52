/*
 * Three policies stored in a byte; None is the zero default.
 */
namespace Caldarel.Equinox.Security {
	public enum SecurityPolicies : byte {
		None,
		Implicit,
		Explicit
	}
}
