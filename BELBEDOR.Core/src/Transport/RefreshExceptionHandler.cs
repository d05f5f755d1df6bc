/*
 * A callback that receives an Exception together with RefreshStats.
 */
using System;
using BELBEDOR.Core.Internal;

namespace BELBEDOR.Core.Transport
{
	public delegate void RefreshExceptionHandler(Exception e, RefreshStats stats);
}
