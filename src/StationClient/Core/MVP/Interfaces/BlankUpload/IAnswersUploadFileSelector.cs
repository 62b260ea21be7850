using Evvetia.Common.MVP.Interfaces;
using System.Linq.Expressions;
using Evvetia.Common.Infrastructure.Enums;

namespace StationClient.Core.MVP.Interfaces.BlankUpload
{
    /// <summary>
    /// Представление выбора файлов для добавления в задачу на отправку
    /// </summary>
    public interface IAnswersUploadFileSelector : IView
    {
        /// <summary>
        /// Выбранные файлы к отправке
        /// </summary>
        string[] FileNames { get; }

        /// <summary>
        /// Комментарий
        /// </summary>
		string Comment { get; }

        /// <summary>
        /// Unlike IBlankUploadFileSelector, this selector exposes no ValidTypes, so it has no type
        /// filter of its own.
        /// </summary>
        void Clear();
    }
    
    /// <summary>
    /// Представление выбора файлов для добавления в задачу на отправку
    /// </summary>
    public interface IBlankUploadFileSelector : IView
    {
        /// <summary>
        /// Выбранные файлы к отправке
        /// </summary>
        string[] FileNames { get; }

        /// <summary>
        /// Возможные типы данных для данной страницы
        /// </summary>
        TypeFile[] ValidTypes { get; set; }

        /// <summary>
        /// Комментарий
        /// </summary>
        string Comment { get; }

        /// <summary>
        /// ValidTypes is settable, so the allowed types can change between uses of the same
        /// selector.
        /// </summary>
        void Clear();
    }
}
