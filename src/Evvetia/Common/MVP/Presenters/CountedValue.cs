namespace Evvetia.Common.MVP.Presenters
{
    /// <summary>
    /// A pair of a value and a count (McvPresenters pairs a view interface with the number of
    /// interfaces it inherits).
    /// </summary>
    public class CountedValue<TValue, TCount>
    {
        public CountedValue(TValue value, TCount count)
        {
            Value = value;
            Count = count;
        }

        public TValue Value { get; }

        public TCount Count { get; }
    }
}
