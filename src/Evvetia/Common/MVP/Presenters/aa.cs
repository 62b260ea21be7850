namespace Evvetia.Common.MVP.Presenters
{
    /// <summary>
    /// A pair of a value and a count (McvPresenters pairs a view interface with the number of
    /// interfaces it inherits).
    /// </summary>
    public class aa<T1, T2>
    {
        public aa(T1 t, T2 cnt)
        {
            T = t;
            Cnt = cnt;
        }

        public T1 T { get; }

        public T2 Cnt { get; }
    }
}
