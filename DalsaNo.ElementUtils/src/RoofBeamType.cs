/*
 * Roof beam kinds as bit flags that can be OR-combined; Undefined sets no bits.
 */
using System;

namespace DalsaNo.ElementUtils
{
	[Flags]
	public enum RoofBeamType
	{
		Undefined = 0,
		Rafter = 1,
		Hip = 2,
		Valley = 4,
		Ridge = 8,
		Trimer = 16,
		Girder = 32,
		Sleeper = 64
	}
}
