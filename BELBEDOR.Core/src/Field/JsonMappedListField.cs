namespace BELBEDOR.Core.Field
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Dto;

    /// <summary>
    /// This class is used for implicit serialization of the inner fields.
    /// </summary>
    /// <typeparam name="T">Type to read as.</typeparam>
    /// <typeparam name="R">Type to read from.</typeparam>
    internal class JsonMappedListField<T, R> : CustomField<IList<T>, IList<R>>
    {
        private readonly CustomField<T, R> _itemField;

        protected override string type { get; }

        public JsonMappedListField(string type, CustomField<T, R> itemField)
        {
            this.type = Preconditions.CheckNotNull(type, "Argument can't be null");
            _itemField = Preconditions.CheckNotNull(itemField, "Argument can't be null");
        }

        /// <summary>
        /// Each item goes through the item field; null items stay in place as default(T), so list
        /// length and positions are kept.
        /// </summary>
        public override IList<T> Deserialize(IList<R> value)
        {
            return value.Select(x => x == null ? default(T) : _itemField.Deserialize(x)).ToList();
        }

        /// <summary>
        /// Same mapping in the other direction; the list itself must not be null.
        /// </summary>
        public override IList<R> Serialize(IList<T> value)
        {
            return value.Select(x => x == null ? default(R) : _itemField.Serialize(x)).ToList();
        }
    }
}
