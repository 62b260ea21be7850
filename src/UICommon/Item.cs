using Evvetia.ValidationMessage.Enums;

namespace UICommon
{
    /// <summary>
    /// A checked file in ItemsContainer.
    /// </summary>
    public class Item
    {
        public Item(string id)
        {
            Id = id;
        }

        /// <summary>The file path.</summary>
        public string Id { get; }

        public string Text { get; set; }

        public CheckRuleResult CheckResult { get; set; }

        /// <summary>Null when there is nothing to explain.</summary>
        public DataError DataError { get; set; }

        /// <summary>Whatever the caller keeps with the item.</summary>
        public object Data { get; set; }

        public override string ToString()
        {
            return Text ?? Id;
        }
    }
}
