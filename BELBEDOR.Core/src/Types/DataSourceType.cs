namespace BELBEDOR.Core.Types
{
    /// <summary>
    /// The kind of data source a connector speaks for, e.g. "GENESYS"; sent to the platform as
    /// given.
    /// </summary>
    public record DataSourceType
    {
        private readonly string _value;

        public DataSourceType(string value)
        {
            _value = Preconditions.CheckNotNull(value, "Argument can't be null");
        }

        public string AsString()
        {
            return _value;
        }

        public override string ToString()
        {
            return _value;
        }
    }
}
