using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using StationClient.Core.DatabaseEntities;

namespace StationClient.Core.Dialogs
{
    /// <summary>
    /// Проверка комплектности пакетов: for each subject of the seating, the assigned auditoriums that
    /// none of the packages holds. Each subject with missing auditoriums needs a note, and the
    /// responsible person must be named.
    /// </summary>
    public partial class ValidatePackageForm : Form
    {
        private readonly BindingList<PackageExamItem> _exams;

        public ValidatePackageForm(IEnumerable<FileTransferInfo> files, List<AuditoriumExam> auditoriumExams, DateTime examDate, int stationCode)
        {
            InitializeComponent();
            _lblHeader.Text = $"ППЭ {stationCode:0000}, дата экзамена {examDate:dd.MM.yyyy}. Аудитории, назначенные по рассадке и отсутствующие в пакетах:";

            var packed = files.SelectMany(f => (f.Auditory ?? new List<FileTransferInfoAuditory>()).Select(a => new { f.SubjectCode, a.AuditoryCode })).ToList();
            var exams = auditoriumExams.GroupBy(a => a.SubjectCode).OrderBy(g => g.Key).Select(g => new PackageExamItem
            {
                Subject = g.First().SubjectName,
                ExcludedAuditories = string.Join(", ", g.Where(a => !packed.Any(p => p.SubjectCode == g.Key && p.AuditoryCode == a.AuditoriumCode))
                    .Select(a => a.AuditoriumCode).Distinct().OrderBy(c => c).Select(c => c.ToString("0000")))
            });
            _exams = new BindingList<PackageExamItem>(exams.ToList());
            _dgvExams.DataSource = _exams;
        }

        public IEnumerable<PackageExamItem> Exams => _exams;

        /// <summary>Who checked the packages.</summary>
        public string Responsible => _tbResponsible.Text.Trim();

        private void _btnOk_Click(object sender, EventArgs e)
        {
            _dgvExams.EndEdit();
            if (string.IsNullOrEmpty(Responsible) ||
                _exams.Any(x => !string.IsNullOrEmpty(x.ExcludedAuditories) && string.IsNullOrWhiteSpace(x.Note)))
            {
                _lblError.Visible = true;
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }

    /// <summary>
    /// One subject: the auditoriums missing from the packages ("0001, 0003") and the note on them.
    /// </summary>
    public class PackageExamItem
    {
        public string Subject { get; set; }

        public string ExcludedAuditories { get; set; }

        public string Note { get; set; }
    }
}
