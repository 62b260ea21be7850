namespace Evvetia.Common.Infrastructure.Enums.FederalCommon
{
    /// <summary>
    /// Language of a full-package request. The client never sets one, but FullPackageArgument
    /// goes over WCF and a data contract accepts only declared values, so the default has a
    /// member.
    /// </summary>
    public enum FullPackageLanguageTypes
    {
        None
    }
}
