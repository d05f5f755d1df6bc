/*
 * Maps a Target to an Optional Type, which may be empty.
 */
using System;
using BELBEDOR.Core.Shape.Dto;

namespace BELBEDOR.Core.Shape.Dynamic
{
	public delegate Optional<Type> TargetResolver(Target target);
}
