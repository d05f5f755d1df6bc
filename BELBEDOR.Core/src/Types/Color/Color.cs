/*
 * A color described by a name and a color model string.
 */
using System;

namespace BELBEDOR.Core.Types.Color
{
    public interface Color
    {
        String Name { get; }

        String ColorModel { get; }
    }

}
