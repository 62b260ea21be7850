using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using RegionService.Infrastructure.Enums;
using StationClient.Core.DataInit;
using StationClient.Core.DatabaseEntities;

namespace StationClient.Core.Dialogs
{
    /// <summary>
    /// Проверка аудиторий перед подтверждением «Все пакеты сформированы и отправлены в РЦОИ»: one row
    /// per subject and auditorium that the seating assigns or a sent package holds. Staff tick the
    /// auditoriums whose blanks went to РЦОИ; a row where assigned and sent differ needs a comment.
    /// </summary>
    public partial class ValidateAuditoriesFrom : Form
    {
        private readonly BindingList<AuditoryCheckItem> _items;

        public ValidateAuditoriesFrom(IEnumerable<FileTransferInfo> files, List<AuditoriumExam> auditoriumExams,
            IScheduleLoaderService scheduleLoaderService, DateTime examDate, int regionCode)
        {
            InitializeComponent();
            var subjects = scheduleLoaderService.GetSubjects();
            var region = scheduleLoaderService.GetRegions().FirstOrDefault(r => r.RegionCode == regionCode);
            _lblHeader.Text = $"Дата экзамена {examDate:dd.MM.yyyy}, регион {region?.ToString() ?? regionCode.ToString("00")}. " +
                              "Отметьте аудитории, бланки которых переданы в РЦОИ; для расхождений укажите комментарий.";

            // A package counts as sent once РЦОИ has it and it is not deleted.
            var sent = files.Where(f => (f.TransferStatus & (FileTransferStatus.Send | FileTransferStatus.SaveOk | FileTransferStatus.RegionConfirm)) != 0 &&
                                        (f.SystemStatus & (FileSystemStatus.DeleteService | FileSystemStatus.DeleteClient)) == 0)
                .SelectMany(f => (f.Auditory ?? new List<FileTransferInfoAuditory>()).Select(a => new { f.SubjectCode, f.SubjectName, a.AuditoryCode }))
                .ToList();
            var rows = auditoriumExams.Select(a => new { a.SubjectCode, a.SubjectName, AuditoryCode = a.AuditoriumCode })
                .Concat(sent)
                .GroupBy(x => new { x.SubjectCode, x.AuditoryCode })
                .OrderBy(g => g.Key.SubjectCode).ThenBy(g => g.Key.AuditoryCode)
                .Select(g => new AuditoryCheckItem
                {
                    SubjectCode = g.Key.SubjectCode,
                    Subject = subjects.FirstOrDefault(s => s.Code == g.Key.SubjectCode)?.Name ?? g.First().SubjectName,
                    Code = g.Key.AuditoryCode,
                    Assigned = auditoriumExams.Any(a => a.SubjectCode == g.Key.SubjectCode && a.AuditoriumCode == g.Key.AuditoryCode),
                    BlanksHasBeenSent = sent.Any(s => s.SubjectCode == g.Key.SubjectCode && s.AuditoryCode == g.Key.AuditoryCode)
                });
            _items = new BindingList<AuditoryCheckItem>(rows.ToList());
            _dgvAuditories.DataSource = _items;
        }

        /// <summary>The rows as staff left them.</summary>
        public IEnumerable<AuditoryCheckItem> AuditoryCheckItems => _items;

        private void _btnOk_Click(object sender, EventArgs e)
        {
            _dgvAuditories.EndEdit();
            if (_items.Any(x => x.Assigned != x.BlanksHasBeenSent && string.IsNullOrWhiteSpace(x.Comment)))
            {
                _lblError.Visible = true;
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }

    /// <summary>
    /// One auditorium of one subject: assigned by the seating, its blanks sent, and a comment.
    /// </summary>
    public class AuditoryCheckItem
    {
        public int SubjectCode { get; set; }

        public string Subject { get; set; }

        public int Code { get; set; }

        public bool Assigned { get; set; }

        public bool BlanksHasBeenSent { get; set; }

        public string Comment { get; set; }
    }
}
