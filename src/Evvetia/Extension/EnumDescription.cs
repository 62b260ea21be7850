namespace Evvetia.Extension
{
    /// <summary>
    /// An enum member as a list item: its number and description.
    /// </summary>
    public class EnumDescription
    {
        public EnumDescription(int value, string description)
        {
            Value = value;
            Description = description;
        }

        public int Value { get; }

        public string Description { get; }

        public override string ToString()
        {
            return Description;
        }
    }
}
