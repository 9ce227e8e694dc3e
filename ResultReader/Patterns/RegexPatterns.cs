/*
 * Regular-expression fragments named after primitive types, for matching numeric, boolean and
 * character tokens in text.
 */
using System;

namespace ResultReader.Patterns
{
	class RegexPatterns
	{
		public const string String = @"[\w\d\S]+";
		/// <summary>
		/// Signed patterns put the negative form first in an alternation. No pattern carries
		/// anchors, so callers decide how much surrounding text may match.
		/// </summary>
		public const string Int16 = @"-[0-9]+|[0-9]+";
		public const string UInt16 = @"[0-9]+";
		public const string Int32 = @"-[0-9]+|[0-9]+";
		public const string UInt32 = @"[0-9]+";
		public const string Int64 = @"-[0-9]+|[0-9]+";
		public const string UInt64 = @"[0-9]+";
		public const string Single = @"[-]|[.]|[-.]|[0-9][0-9]*[.]*[0-9]+";
		public const string Double = @"[-+]?([0-9]*\.[0-9]+|[0-9]+)";
		public const string Boolean = @"true|false";
		/// <summary>
		/// Matches one to three digits by count alone, with no numeric range check.
		/// </summary>
		public const string Byte = @"[0-9]{1,3}";
		public const string SByte = @"-[0-9]{1,3}|[0-9]{1,3}";
		public const string Char = @"[\w\S]{1}";
		public const string Decimal = @"[-]|[.]|[-.]|[0-9][0-9]*[.]*[0-9]+";
		
	}
}
