/*
 * Combinable authentication mechanism bits, so one value can hold several mechanisms.
 */
using System;

namespace Caldarel.Equinox.Security.Authentication {
	[Flags]
	public enum SaslMechanics {
		Plain = 0x1,
		Login = 0x2,
		CramMd5 = 0x8
	}
}
