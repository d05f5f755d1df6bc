using System;

namespace BELBEDOR.Core.Types
{
    /// <summary>
    /// A named ticket hint: its key in the ticket's hint map, the value used when the key is
    /// absent, and how the text of a present key is read.
    /// </summary>
    public class Hint<T>
    {
        private readonly Func<string, T> _parser;

        public string Key { get; }

        public T DefaultValue { get; }

        public Hint(string key, T defaultValue, Func<string, T> parser)
        {
            Key = Preconditions.CheckNotNull(key, "Argument can't be null");
            DefaultValue = defaultValue;
            _parser = Preconditions.CheckNotNull(parser, "Argument can't be null");
        }

        public T parseValue(string value)
        {
            return _parser(value);
        }

        public override string ToString()
        {
            return Key;
        }
    }

    /// <summary>
    /// The hints the server may put on a ticket.
    /// </summary>
    public static class Hint
    {
        public static readonly Hint<bool> DO_RESET_REFRESH = Flag("do-reset-refresh");
        public static readonly Hint<bool> DO_RESET_SYNC = Flag("do-reset-sync");
        public static readonly Hint<bool> DO_FULL_REFRESH = Flag("do-full-refresh");
        public static readonly Hint<bool> DO_FULL_SYNC = Flag("do-full-sync");
        public static readonly Hint<RetryAfter> DO_RETRY_AFTER = new Hint<RetryAfter>("do-retry-after", RetryAfter.NONE, RetryAfter.Parse);

        /// <summary>
        /// A flag is set only by the text "true" in any letter case; an absent key reads as false.
        /// </summary>
        private static Hint<bool> Flag(string key)
        {
            return new Hint<bool>(key, false, value => "true".Equals(value?.Trim(), StringComparison.OrdinalIgnoreCase));
        }
    }
}
