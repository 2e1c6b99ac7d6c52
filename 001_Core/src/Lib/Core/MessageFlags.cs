/*
 * Combinable message state bits, each a distinct power of two.
 */
using System;
namespace Caldarel.Equinox {
	[Flags]
	public enum MessageFlags {
		Seen = 1,
		Answered = 2,
		Flagged = 4,
		Deleted = 8,
		Draft = 16,
		Recent = 32
	}
}
