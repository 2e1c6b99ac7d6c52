/*
 * Flag values that combine with bitwise OR, so Ascii | Bit8 gives 0x3.
 */
using System;

namespace Caldarel.Equinox.Smtp {
    [Flags]
    public enum TransferCharsets {
        Ascii = 0x1,
        Bit8 = 0x2,
        Binary = 0x4
    }
}
