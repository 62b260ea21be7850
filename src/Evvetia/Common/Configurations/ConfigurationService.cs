namespace Evvetia.Common.Configurations
{
    /// <summary>
    /// The program's configuration, set in Main before anything else runs.
    /// </summary>
    public static class ConfigurationService
    {
        public static ConfigurationItem ConfigurationItem { get; set; } = new ConfigurationItem();

        public static UiTechnology UiType => ConfigurationItem.UiType;
    }
}
