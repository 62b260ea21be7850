using System;
using System.Linq;
using System.Windows.Forms;
using ClientConnectors.DataContracts.Federal;
using Evvetia.Common.Infrastructure.Enums.FederalCommon;
using Evvetia.Common.MVP.Views;
using Evvetia.Entities.Packages;
using Evvetia.Extension;

namespace StationClient.Core.MVP.Views.DownloadEm
{
    /// <summary>
    /// Создание заявки на пакеты с ЭМ: exam of the date, kind of request and, for packages with
    /// EM, how many packages of 5 and of 15 kits. OK fills InvoiceDtoToCreate and closes the host
    /// form with DialogResult.OK.
    /// </summary>
    public partial class InvoiceCreator : BaseUserControl
    {
        private readonly int _regionCode;
        private readonly int _stationCode;

        public InvoiceCreator(ExamDto[] exams, int regionCode, int stationCode)
        {
            InitializeComponent();
            _regionCode = regionCode;
            _stationCode = stationCode;
            _cbExam.DisplayMember = "Text";
            _cbExam.DataSource = exams.OrderBy(x => x.SubjectCode)
                .Select(x => new ListItem<ExamDto>(x, string.Format("{0:00} - {1}", x.SubjectCode, x.SubjectName)))
                .ToList();
            _cbType.DisplayMember = "Text";
            _cbType.DataSource = Enum.GetValues(typeof(PackageType)).Cast<PackageType>()
                .Select(x => new ListItem<PackageType>(x, x.GetDescription(", ")))
                .ToList();
            _lblNoExams.Visible = exams.Length == 0;
            RefreshState();
        }

        /// <summary>
        /// The request to send; null until OK was pressed with a valid form.
        /// </summary>
        public InvoiceDto InvoiceDtoToCreate { get; private set; }

        private ExamDto SelectedExam => (_cbExam.SelectedItem as ListItem<ExamDto>)?.Value;

        private PackageType SelectedType => (_cbType.SelectedItem as ListItem<PackageType>)?.Value ?? PackageType.Package5;

        /// <summary>
        /// Counts are asked only for packages with EM; a reserve pack of the commission member is
        /// one package. A request for packages needs at least one package.
        /// </summary>
        private void RefreshState()
        {
            var counts = SelectedType == PackageType.Package5;
            _nud5.Enabled = counts;
            _nud15.Enabled = counts;
            _btnOk.Enabled = SelectedExam != null && (!counts || _nud5.Value + _nud15.Value > 0);
        }

        private void Changed(object sender, EventArgs e)
        {
            RefreshState();
        }

        private void _btnOk_Click(object sender, EventArgs e)
        {
            var counts = SelectedType == PackageType.Package5;
            InvoiceDtoToCreate = new InvoiceDto
            {
                RegionCode = _regionCode,
                StationCode = _stationCode,
                Exam = SelectedExam,
                PackageType = SelectedType,
                Package5Count = counts ? (int?)_nud5.Value : null,
                Package15Count = counts ? (int?)_nud15.Value : null,
                StationPhone = _tbPhone.Text.Trim(),
                StationEmail = _tbEmail.Text.Trim(),
                Comment = _tbComment.Text.Trim(),
                Status = InvoiceInfoStatuses.New,
                CreateDateUtc = DateTime.UtcNow
            };
            FindForm().DialogResult = DialogResult.OK;
            FindForm().Close();
        }

        private void _btnCancel_Click(object sender, EventArgs e)
        {
            FindForm().DialogResult = DialogResult.Cancel;
            FindForm().Close();
        }

        private class ListItem<T>
        {
            public ListItem(T value, string text)
            {
                Value = value;
                Text = text;
            }

            public T Value { get; }

            public string Text { get; }
        }
    }
}
