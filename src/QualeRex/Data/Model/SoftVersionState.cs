namespace QualeRex.Data.Model
{
    /// <summary>
    /// Состояние актуальности версии ПО
    /// </summary>
    public enum SoftVersionState
    {
        /// <summary>
        /// Обновление обязательно
        /// </summary>
        MustUpdate = 1,

        /// <summary>
        /// Рекомендовано обновиться
        /// </summary>
        RecomendedUpdate = 2
    }
}
