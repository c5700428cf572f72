/*
 * Protobuf enum of houses whose .proto names are kept through OriginalName. An unset field reads
 * as 0, which here is Stark rather than None.
 */
using pbc = global::Google.Protobuf.Collections;
using pr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace IronCanis.networking.protobuf
{
	#region Enums
	public enum House {
		[pr::OriginalName("STARK")] Stark = 0,
		[pr::OriginalName("BARATHEON")] Baratheon = 1,
		[pr::OriginalName("TYRELL")] Tyrell = 2,
		[pr::OriginalName("MARTELL")] Martell = 3,
		[pr::OriginalName("LANNISTER")] Lannister = 4,
		[pr::OriginalName("GREYJOY")] Greyjoy = 5,
		[pr::OriginalName("ARRYN")] Arryn = 6,
		[pr::OriginalName("VASSAL")] Vassal = 7,
		[pr::OriginalName("NONE")] None = 8,
	}
	#endregion

}
