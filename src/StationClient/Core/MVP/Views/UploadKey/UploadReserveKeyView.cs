using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ClientConnectors.DataContracts.Federal;
using ClientConnectors.Entities;
using Evvetia.Common.Extensions;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Common.MVP.Views;
using StationClient.Core.MVP.Interfaces.UploadKey;
using StationClient.Core.MVP.Views.UploadKey.PositionExamsData;

namespace StationClient.Core.MVP.Views.UploadKey
{
    /// <summary>
    /// Запрос резервного ключа: вид запроса, предмет, аудитория и место станции, число
    /// индивидуальных комплектов и ДБО №2. KeyLoaderPresenter fills it from a worker thread, so the
    /// setters run on the view's own thread.
    /// </summary>
    public partial class UploadReserveKeyView : BaseUserControl, IUploadReserveKeyView
    {
        private PositionExamDto[] _positionExams = new PositionExamDto[0];

        private Dictionary<int, int> _availablePacksCount = new Dictionary<int, int>();

        private int _maxReserveIk;

        public UploadReserveKeyView()
        {
            InitializeComponent();
            _cbRequestType.DisplayMember = _cbSubject.DisplayMember = _cbAuditorium.DisplayMember = _cbPosition.DisplayMember = "Item2";
            _cbRequestType.Items.AddRange(new object[]
            {
                Tuple.Create(KeyRequestType.ReserveStation, "Резервная станция"),
                Tuple.Create(KeyRequestType.KegeReserveStation, "Резервная станция КЕГЭ"),
                Tuple.Create(KeyRequestType.ExistStation, "Станция, уже получившая ключ")
            });
            ClearForm();
        }

        public event Action<ReserveKeyArgs> OnGetKey;

        public PositionExamDto[] PositionExams
        {
            set
            {
                OnOwnThread(() =>
                {
                    _positionExams = value ?? new PositionExamDto[0];
                    BindSubjects();
                });
            }
        }

        /// <summary>
        /// Available reserve packs by subject code.
        /// </summary>
        public Dictionary<int, int> AvailablePacksCount
        {
            set
            {
                OnOwnThread(() =>
                {
                    _availablePacksCount = value ?? new Dictionary<int, int>();
                    RefreshCounts();
                });
            }
        }

        /// <summary>
        /// Shows the DBO №2 count, which only a region with transfer over the Internet asks for.
        /// </summary>
        public bool InternetTransfer
        {
            set
            {
                OnOwnThread(() =>
                {
                    _lblDbo2Count.Visible = _nudDbo2Count.Visible = value;
                    if (!value)
                    {
                        _nudDbo2Count.Value = 0;
                    }
                });
            }
        }

        /// <summary>
        /// The most individual kits one request may ask for; 0 while unknown, then one.
        /// </summary>
        public int MaxReserveIk
        {
            get => _maxReserveIk;
            set
            {
                _maxReserveIk = value;
                OnOwnThread(() =>
                {
                    _nudIkCount.Maximum = Math.Max(1, value);
                    _lblMaxIk.Text = value > 0 ? $"не более {value}" : "";
                });
            }
        }

        public void ClearForm()
        {
            OnOwnThread(() =>
            {
                _positionExams = new PositionExamDto[0];
                _availablePacksCount = new Dictionary<int, int>();
                _nudIkCount.Value = 1;
                _nudDbo2Count.Value = 0;
                _cbRequestType.SelectedIndex = 0;
                BindSubjects();
            });
        }

        /// <summary>
        /// On the thread of the view's window; directly while it has none (not shown yet, or its
        /// window closed), when nothing else draws it.
        /// </summary>
        private void OnOwnThread(Action action)
        {
            if (IsHandleCreated)
            {
                this.DoInvoke(action);
            }
            else
            {
                action();
            }
        }

        private KeyRequestType RequestType => ((Tuple<KeyRequestType, string>)_cbRequestType.SelectedItem).Item1;

        private static int Code(ComboBox comboBox) => (comboBox.SelectedItem as Tuple<int, string>)?.Item1 ?? 0;

        /// <summary>
        /// The seats the chosen kind of request can ask a key for.
        /// </summary>
        private BasePositionExamsData Data()
        {
            switch (RequestType)
            {
                case KeyRequestType.KegeReserveStation:
                    return new KegeReserveStation(_positionExams);
                case KeyRequestType.ExistStation:
                    return new ExistStation(_positionExams);
                default:
                    return new ReserveStation(_positionExams);
            }
        }

        private static void Bind(ComboBox comboBox, IList<Tuple<int, string>> items)
        {
            comboBox.Items.Clear();
            comboBox.Items.AddRange(items.Cast<object>().ToArray());
            comboBox.Enabled = items.Count > 0;
            if (items.Count > 0)
            {
                comboBox.SelectedIndex = 0;
            }
        }

        private void BindSubjects()
        {
            Bind(_cbSubject, Data().Subjects());
            BindAuditoriums();
        }

        private void BindAuditoriums()
        {
            Bind(_cbAuditorium, Data().Auditoriums(Code(_cbSubject)));
            BindPositions();
        }

        private void BindPositions()
        {
            Bind(_cbPosition, Data().Positions(Code(_cbAuditorium), Code(_cbSubject)));
            RefreshCounts();
        }

        /// <summary>
        /// A key is asked for a subject, an auditorium and a seat (0 is the "not chosen" entry)
        /// while the subject has reserve packs left.
        /// </summary>
        private void RefreshCounts()
        {
            var subject = Code(_cbSubject);
            int available;
            var known = _availablePacksCount.TryGetValue(subject, out available);
            _lblAvailable.Text = subject == 0 ? "" : $"Доступно резервных комплектов ЭМ: {(known ? available : 0)}";
            _btnGetKey.Enabled = subject != 0 && Code(_cbAuditorium) != 0 && Code(_cbPosition) != 0 && known && available > 0;
        }

        private void CbRequestType_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindSubjects();
        }

        private void CbSubject_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindAuditoriums();
        }

        private void CbAuditorium_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindPositions();
        }

        private void CbPosition_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshCounts();
        }

        private void BtnGetKey_Click(object sender, EventArgs e)
        {
            OnGetKey?.Invoke(new ReserveKeyArgs
            {
                RequestType = RequestType,
                SubjectCode = Code(_cbSubject),
                AuditoriumCode = Code(_cbAuditorium),
                PositionCode = Code(_cbPosition),
                IKCount = (int)_nudIkCount.Value,
                Dbo2Count = (int)_nudDbo2Count.Value
            });
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            ParentForm?.Close();
        }
    }
}
