/*
 * Bit flags combined with OR, where ILS_NORMAL is zero.
 */
using System;

namespace obteNix.Icons
{
    [Flags]
    public enum ImageListDrawStateConstants
    {
        ILS_NORMAL = 0,
        ILS_GLOW = 1,
        ILS_SHADOW = 2,
        ILS_SATURATE = 4,
        ILS_ALPHA = 8
    }
}
