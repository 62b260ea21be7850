namespace Evvetia.Common.Infrastructure.Enums
{
    /// <summary>
    /// Kind of a reserve key request (ReserveKeyArgs.RequestType), chosen on the reserve key form;
    /// None is the default a data contract needs.
    /// </summary>
    public enum KeyRequestType
    {
        None,

        /// <summary>
        /// A seat that already holds a key for the subject (ExistStation).
        /// </summary>
        ExistStation,

        /// <summary>
        /// A reserve station seat (ReserveStation).
        /// </summary>
        ReserveStation,

        /// <summary>
        /// A reserve KEGE station seat (KegeReserveStation).
        /// </summary>
        KegeReserveStation
    }
}
