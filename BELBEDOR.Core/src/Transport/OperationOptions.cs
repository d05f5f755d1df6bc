/*
 * Base record for option types that carry an Intent. The type parameter T is the concrete derived
 * record, so WithIntent and WithIntentIfNotUpgrade return the derived type. Copies go through the
 * protected copy constructor, and the string, hash and equality members each extend the base
 * record's version with Intent.
 */
using System;
using System.Text;
using BELBEDOR.Core.Types;


namespace BELBEDOR.Core.Transport
{
    public abstract record OperationOptions<T> : BasicOptions<T>
        where T : OperationOptions<T>
    {
        public Intent Intent { get; init; }

        /// <summary>
        /// Returns the same instance when the intent already matches, so a copy is made only when
        /// the value actually changes.
        /// </summary>
        public T WithIntent(Intent intent)
        {
            if (Intent == intent)
                return (T)this;

            return (T)(this with { Intent = intent });
        }

        /// <summary>
        /// An existing UPGRADE intent is kept. Any other intent is replaced through WithIntent.
        /// </summary>
        public T WithIntentIfNotUpgrade(Intent intent)
        {
            return Intent == Intent.UPGRADE ? (T)this : WithIntent(intent);
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append("OperationOptions");
            builder.Append(" { ");
            if (PrintMembers(builder))
            {
                builder.Append(' ');
            }
            builder.Append('}');
            return builder.ToString();
        }

        /// <summary>
        /// Always returns true, so ToString always adds the space before the closing brace.
        /// </summary>
        protected override bool PrintMembers(StringBuilder builder)
        {
            if (base.PrintMembers(builder))
            {
                builder.Append(", ");
            }
            builder.Append("Intent = ");
            builder.Append(Intent.ToString());
            return true;
        }

        public override int GetHashCode()
         => base.GetHashCode() * -1521134295 + System.Collections.Generic.EqualityComparer<Intent>.Default.GetHashCode(Intent);

        public virtual bool Equals(OperationOptions<T> other)
            => (object)this == other || base.Equals(other) && System.Collections.Generic.EqualityComparer<Intent>.Default.Equals(Intent, other.Intent);

        protected OperationOptions(OperationOptions<T> original) : base(original)
        {
            Intent = original.Intent;
        }

        protected OperationOptions() : base()
        {
            Intent = Intent.UNKNOWN;
        }
    }
}
