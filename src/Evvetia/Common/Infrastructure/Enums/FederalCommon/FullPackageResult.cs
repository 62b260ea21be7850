namespace Evvetia.Common.Infrastructure.Enums.FederalCommon
{
    /// <summary>
    /// Answer of the package services. 0 has no name: a call that failed gives the default value,
    /// which callers count as unsuccessful.
    /// </summary>
    public enum FullPackageResult
    {
        OK = 1,
        Ok = OK,
        Success = OK,
        /// <summary>
        /// The portal has no station with the given code.
        /// </summary>
        UnknownStationCode = 2,
        /// <summary>
        /// The name the full-package list uses for UnknownStationCode; both show the same message.
        /// </summary>
        PaperIdNotFound = UnknownStationCode
    }
}
