/*
 * Wraps a BlankUploadFileSelector that fills this control and accepts only TypeFile.Kege files,
 * and exposes its chosen file names, comment and clearing. Every member forwards to the inner
 * selector, which holds all the state.
 */
using System.Windows.Forms;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.MVP.Views;
using Evvetia.Common.Services;
using Evvetia.Serializer.Serializer;
using StationClient.Core.MVP.Interfaces.BlankUpload;
using StationClient.Core.Utils;

namespace StationClient.Core.MVP.Views.BlankUpload
{
    /// <summary>
    /// Выбор пакетов с ответами участников (*.kbnk): the blanks selector limited to KEGE packages,
    /// with its checks (authorisation, exam requisites, integrity, re-sending).
    /// </summary>
    public class AnswersUploadFileSelector : BaseUserControl, IAnswersUploadFileSelector
    {
        private readonly BlankUploadFileSelector _selector;

        public AnswersUploadFileSelector(IDatasourceService datasource, ISelectedExamHelper selectedExamHelper, IBSerializer serializer)
        {
            _selector = new BlankUploadFileSelector(datasource, selectedExamHelper, serializer)
            {
                Dock = DockStyle.Fill,
                ValidTypes = new[] { TypeFile.Kege }
            };
            // Copying the inner selector's size makes the wrapper start at the size the inner
            // control was laid out for, and Dock Fill keeps the two equal after that.
            Size = _selector.Size;
            Controls.Add(_selector);
        }

        public string[] FileNames => _selector.FileNames;

        public string Comment => _selector.Comment;

        public void Clear()
        {
            _selector.Clear();
        }
    }
}
