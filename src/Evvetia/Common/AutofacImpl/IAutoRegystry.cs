namespace Evvetia.Common.AutofacImpl
{
    /// <summary>
    /// AutoRegistry registers the class as itself, a new instance per resolve.
    /// </summary>
    public interface IAutoRegystry
    {
    }

    /// <summary>
    /// AutoRegistry registers the class as T, a new instance per resolve.
    /// </summary>
    public interface IAutoRegystry<T>
    {
    }

    /// <summary>
    /// AutoRegistry registers the class as itself, one shared instance.
    /// </summary>
    public interface IAutoRegystrySingle
    {
    }
}
