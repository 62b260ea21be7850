namespace QualeRex.Data.Model
{
    /// <summary>
    /// Типы внутренних настроек сервера
    /// </summary>
    public enum PortalSettingType
    {
        /// <summary>
        /// Numbering starts at 1, so a default zero matches no named setting type.
        /// </summary>
        Enable = 1,
        FullpackagePath = 2
    }
}
