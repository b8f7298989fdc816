/*
 * Bit flags where each member holds one distinct bit, so Type0 | Type2 gives 0x0A.
 */
using System;

[Flags]
public enum TypeFlags
{
	None  = 0x00000001,
	Type0 = 0x00000002,
	Type1 = 0x00000004,
	Type2 = 0x00000008,
	Type3 = 0x00000010,
}
