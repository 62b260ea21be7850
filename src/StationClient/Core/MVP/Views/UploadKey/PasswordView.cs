/*
 * Holds the screen for building a password key: the presenter pushes the user, station code, exam
 * data and password list in through write-only properties, and gets requests back through
 * SaveKeyPassword, OnDelete and ValidatePasswords instead of the view editing the list itself.
 * Each of ExamDate, RegionCode and StationCode rebuilds the whole station label, so they may be
 * set in any order. RefreshButtons recomputes every button's state from the text box, the list
 * selection and the password count whenever one of those changes.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Evvetia.Common.MVP.Views;
using Files.Core;
using StationClient.Core.DatabaseEntities;
using StationClient.Core.MVP.Interfaces.UploadKey;
using UICommon;

namespace StationClient.Core.MVP.Views.UploadKey
{
    /// <summary>
    /// Ключ по паролям: код станции для горячей линии, ввод и удаление паролей на дату экзамена,
    /// файл ключа из них.
    /// </summary>
    public partial class PasswordView : BaseUserControl, IPasswordView
    {
        /// <summary>
        /// Used with the invariant culture so the day, month and year stay dot-separated on any
        /// system locale.
        /// </summary>
        private const string DateFormat = "dd.MM.yyyy";

        private readonly string _prefix;

        /// <summary>
        /// Stays empty until Code is set, so a key saved earlier gets an empty second line.
        /// </summary>
        private string _code = "";

        private DateTime _examDate;

        private int _regionCode;

        private int _stationCode;

        /// <summary>
        /// Starts as an empty list so RefreshButtons in the constructor can read Count before
        /// Passwords is ever assigned.
        /// </summary>
        private BindingListView<KeyPassword> _passwords = new BindingListView<KeyPassword>();

        /// <param name="prefix">Marks the key file: its first line and the start of its name.</param>
        public PasswordView(string prefix)
        {
            _prefix = prefix;
            InitializeComponent();
            _lbPasswords.DisplayMember = nameof(KeyPassword.Pass);
            // Must follow InitializeComponent because it reads the controls; with empty text, no
            // selection and no passwords it leaves Add, Delete and Save disabled.
            RefreshButtons();
        }

        public event Action<KeyPassword> SaveKeyPassword;

        public event Action<KeyPassword> OnDelete;

        public event Func<bool> ValidatePasswords;

        public string User
        {
            set
            {
                _lblUser.Text = "Член ГЭК: " + value;
                // The label text is set even for null or empty names; only its visibility changes.
                _lblUser.Visible = !string.IsNullOrEmpty(value);
            }
        }

        public string Code
        {
            set
            {
                _code = value;
                _lblCode.Text = "Код станции: " + value;
            }
        }

        public DateTime ExamDate
        {
            set
            {
                _examDate = value;
                RefreshStation();
            }
        }

        public int RegionCode
        {
            set
            {
                _regionCode = value;
                RefreshStation();
            }
        }

        public int StationCode
        {
            set
            {
                _stationCode = value;
                RefreshStation();
            }
        }

        public BindingListView<KeyPassword> Passwords
        {
            set
            {
                // A null list becomes an empty one, so Count in RefreshButtons and the Select when
                // saving never meet null.
                _passwords = value ?? new BindingListView<KeyPassword>();
                _lbPasswords.DataSource = _passwords;
                RefreshButtons();
            }
        }

        /// <summary>
        /// With transfer over the Internet both passwords of a subject are needed.
        /// </summary>
        public bool InternetTransfer
        {
            set { _lblInternetTransfer.Visible = value; }
        }

        public void InitForm()
        {
            ClearPassword();
            ShowDuplicatePasswordError(false);
            _tbPassword.Focus();
        }

        public void ShowDuplicatePasswordError(bool visible)
        {
            _lblDuplicate.Visible = visible;
        }

        public void ClearPassword()
        {
            _tbPassword.Text = "";
        }

        private void RefreshStation()
        {
            // Zero-padded fields: region 5 and station 42 show as 05 and 0042; values wider than
            // the pattern print all their digits.
            _lblStation.Text = $"Регион {_regionCode:00}, ППЭ {_stationCode:0000}, экзамен {_examDate.ToString(DateFormat, CultureInfo.InvariantCulture)}";
        }

        /// <summary>
        /// A password is at least four symbols: its third names the subject, its fourth the type.
        /// </summary>
        private void RefreshButtons()
        {
            // Trimmed first, so "ab1 " counts as three symbols and keeps Add disabled.
            _btnAdd.Enabled = _tbPassword.Text.Trim().Length >= 4;
            _btnDelete.Enabled = _lbPasswords.SelectedItem != null;
            _btnSaveKey.Enabled = _passwords.Count > 0;
        }

        private void TbPassword_TextChanged(object sender, EventArgs e)
        {
            RefreshButtons();
        }

        private void LbPasswords_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshButtons();
        }

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            // The view never adds to the list itself; the presenter decides. Upper-casing makes
            // "ab12" and "AB12" the same password. The text box is not cleared here, as
            // ClearPassword is a separate call.
            SaveKeyPassword?.Invoke(new KeyPassword { ExamDate = _examDate, Pass = _tbPassword.Text.Trim().ToUpperInvariant() });
            _tbPassword.Focus();
        }

        private void BtnDelete_Click(object sender, EventArgs e)
        {
            // The pattern check skips a null selection or an item of another type.
            if (_lbPasswords.SelectedItem is KeyPassword password)
            {
                OnDelete?.Invoke(password);
            }
        }

        /// <summary>
        /// The key file: the prefix, the station code, the exam date and the passwords, a line each.
        /// </summary>
        private void BtnSaveKey_Click(object sender, EventArgs e)
        {
            // With no handler attached, validation is skipped; a handler returning false stops
            // before the dialog opens.
            if (ValidatePasswords != null && !ValidatePasswords())
            {
                return;
            }
            using (var sfd = new SaveFileDialog
            {
                FileName = $"{_prefix}_{_regionCode:00}{_stationCode:0000}_{_examDate:yyyyMMdd}",
                DefaultExt = ".dat",
                Filter = "Ключ доступа к ЭМ по паролям (.dat)|*.dat"
            })
            {
                if (sfd.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                // Order matters to the file: prefix, station code, exam date, then passwords in
                // list order.
                var lines = new[] { _prefix, _code, _examDate.ToString(DateFormat, CultureInfo.InvariantCulture) }
                    .Concat(_passwords.Select(x => x.Pass));
                try
                {
                    // Lines are joined with no trailing line break.
                    FileManager.SaveFile(sfd.FileName, Encoding.UTF8.GetBytes(string.Join(Environment.NewLine, lines)), true, true, false);
                    MessageBox.Show(this, "Ключ успешно сохранен.", "Сохранение ключа по паролю", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                catch (Exception ex)
                {
                    // Any failure only shows its message; nothing is rethrown.
                    MessageBox.Show(this, ex.Message, "Станция Авторизации");
                }
            }
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            // Does nothing when the control sits on no form.
            ParentForm?.Close();
        }
    }
}
