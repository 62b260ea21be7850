namespace Evvetia.Creator
{
    /// <inheritdoc cref="IEvvetiaCreator"/>
    public class EvvetiaCreator : IEvvetiaCreator
    {
    }
}
