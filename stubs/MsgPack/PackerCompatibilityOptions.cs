// Stands in for MsgPack.Cli (not served): PackerCompatibilityOptions.
using System;

namespace MsgPack
{
    /// <summary>
    /// None packs by the current MessagePack spec (str8 and bin types allowed), which is the only
    /// mode this stand-in writes.
    /// </summary>
    [Flags]
    public enum PackerCompatibilityOptions
    {
        None = 0
    }
}
