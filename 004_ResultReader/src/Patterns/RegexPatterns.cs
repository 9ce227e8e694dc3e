namespace ResultReader.Patterns
{
    class RegexPatterns
    {
        public const string String = @"[\w\d\S]+"; // match all text
        public const string Int16 = @"-[0-9]+|[0-9]+"; // match numbers
        public const string UInt16 = @"[0-9]+"; // match unsigned numbers
        public const string Int32 = @"-[0-9]+|[0-9]+";
        public const string UInt32 = @"[0-9]+";
        public const string Int64 = @"-[0-9]+|[0-9]+";
        public const string UInt64 = @"[0-9]+";
        /// <summary>
        /// Single and Decimal accept a lone "-" or "." as a match, so a match can fail to parse.
        /// </summary>
        public const string Single = @"[-]|[.]|[-.]|[0-9][0-9]*[.]*[0-9]+";
        /// <summary>
        /// The sign is optional, and an exponent such as 1e5 splits into two separate matches.
        /// </summary>
        public const string Double = @"[-+]?([0-9]*\.[0-9]+|[0-9]+)";
        public const string Boolean = @"true|false"; // match boolean values (true or false)
        public const string Byte = @"[0-9]{1,3}"; // match bytes, 1 to 3 digits
        public const string SByte = @"-[0-9]{1,3}|[0-9]{1,3}"; // match signed bytes, up to 3 digits
        public const string Char = @"[\w\S]{1}"; // match characters, 1 character
        public const string Decimal = @"[-]|[.]|[-.]|[0-9][0-9]*[.]*[0-9]+";
    }
}
