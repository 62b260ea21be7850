namespace UICommon
{
    /// <summary>
    /// Why an item of ItemsContainer failed its check, shown when the item is selected.
    /// </summary>
    public class DataError
    {
        public string Title { get; set; }

        /// <summary>Shown in red under the title.</summary>
        public string RedText { get; set; }

        public string Header { get; set; }

        public string Text { get; set; }
    }
}
