/*
 * Maps a list of shape ids to an Optional Type, which may be empty.
 */
using System;
using System.Collections.Generic;

namespace BELBEDOR.Core.Shape
{
    public delegate Optional<Type> Resolver(IList<String> shapeIds);
}
