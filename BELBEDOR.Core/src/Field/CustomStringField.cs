namespace BELBEDOR.Core.Field
{
    /// <summary>
    /// Plain text under a type tag of the caller's choosing, e.g. "xml".
    /// </summary>
    public class CustomStringField : StringField
    {
        private readonly string _type;

        public override string Type => _type;

        public CustomStringField(string type)
        {
            _type = Preconditions.CheckNotNull(type, "Argument can't be null");
        }
    }
}
