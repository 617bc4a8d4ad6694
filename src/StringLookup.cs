using System;

internal static partial class StringLookup
{
	/// <summary>
	/// Who first touched StringLookup, as its static constructor sees it. GetString decodes the
	/// texts as written only when Own is set.
	/// </summary>
	[Flags]
	private enum CallerKind
	{
		Own = 1,
		Foreign = 2,
		Unknown = 4,
		Reflection = 8
	}
}

internal static class StringTableStamp
{
	/// <summary>
	/// The stamp the string table was written with. GetString mixes it into every entry's key.
	/// </summary>
	internal static long Get()
	{
		return 2039143656L;
	}
}
