/*
 * Enumerates image states for display.
 */
namespace StationClient.Core.Utils
{
    public enum ImgState
    {
        Success,
        Error,
        Warning,
        NotSert,
        Problem,
        /// <summary>
        /// Sign is an alias of Success: both are 0, so they compare equal, and ToString returns the
        /// same name for either.
        /// </summary>
        Sign = Success
    }
}
