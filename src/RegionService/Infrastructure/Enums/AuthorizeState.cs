/*
 * Connection state, with a Russian description for display on each value.
 */
using System.ComponentModel;

namespace RegionService.Infrastructure.Enums
{
    public enum AuthorizeState
    {
        [Description("Подключение установлено")] Ok = 0,
        [Description("Ошибка входа")] CannotAuth = 1,
        [Description("Соединение разорвано")] Disconnected = 2
    }
}
