/*
 * Manages the key passwords entered for the selected exam date. The constructor wires view events
 * to handlers that load, save and delete KeyPassword records in the datasource. After each change
 * the view's list is rebuilt from all records for the selected date, or DateTime.MinValue when
 * none is chosen. Before saving, the validation handler checks each subject's password types and,
 * when some are missing, asks the user whether to continue.
 */
namespace StationClient.Core.MVP.Presenters.UploadKey
{
    using StationClient.Core.DataInit;
    using StationClient.Core.DatabaseEntities;
    using StationClient.Core.MVP.Interfaces.UploadKey;
    using StationClient.Core.Utils;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Evvetia.Common.Extensions;
    using Evvetia.Common.MVP.Presenters;
    using Evvetia.Common.Services;
    using Evvetia.DataTransfer;
    using Evvetia.Extension;
    using Evvetia.Crypto.Infrastructure.Extensions;
    using UICommon;

    public class PasswordPresenter : BasePresenter<IPasswordView>, IPasswordPresenter
    {
        private readonly ISelectedExamHelper _selectedExamHelper;
        private readonly IScheduleLoaderService _scheduleLoaderService;
        private readonly IDatasourceService _datasource;

        public PasswordPresenter(IPasswordView view, IScheduleLoaderService scheduleLoaderService, IDatasourceService datasource, ISelectedExamHelper selectedExamHelper) : base(view, datasource)
        {
            _scheduleLoaderService = scheduleLoaderService;
            _scheduleLoaderService = scheduleLoaderService;
            _datasource = datasource;
            _selectedExamHelper = selectedExamHelper;
            // ValidatePasswords returns a bool, so this single handler decides the validation
            // result.
            View.ValidatePasswords += View_ValidatePasswords;
            Initialize();
        }

        /// <summary>
        /// Events are subscribed without unsubscribing, so a second call would attach every handler
        /// twice.
        /// </summary>
        public void Initialize()
        {
            View.SaveKeyPassword += View_SaveKeyPassword;
            View.Load += view_Loaded;        
            View.InternetTransfer = true;
            View.OnDelete += View_DeleteKeyPassword;
        }

        /// <summary>
        /// Returns true when no subject is flagged or the user answers Yes, and false only when the
        /// user answers No.
        /// </summary>
        private bool View_ValidatePasswords()
        {
            // Only passwords whose fourth character, upper-cased, is one of these two letters take
            // part in the check.
            string[] validatedType = new[] {"П", "О"};

            HashSet<long> badSubjs = new HashSet<long>();
            var filterDate = _selectedExamHelper.SelectedExam ?? DateTime.MinValue;
            // The third character of Pass gives the subject and the fourth gives the type, so Pass
            // must have at least four characters or Substring throws.
            var grouped =
                _datasource.GetAll<KeyPassword>(x => x.ExamDate == filterDate)
                    .Select(x => new
                    {
                        Subject = x.Pass.Substring(2, 1),
                        Type = x.Pass.Substring(3, 1)
                    })
                    .Where(x => validatedType.Contains(x.Type.ToUpper()))
                    .GroupBy(x => x.Subject);

            foreach (var g in grouped)
            {
                // A subject is flagged unless its distinct types match the validated pair, so a
                // group holding only П passwords fails and its subject is recorded.
                if (!validatedType.IsCollectionsEquals(g.Select(x => x.Type.ToUpper()).Distinct()))
                {
                    // The subject character is turned into a numeric code by DeCompress so it can
                    // be matched against schedule subject codes below; the HashSet drops repeats.
                    badSubjs.Add(g.Key.DeCompress());
                }
            }

            // With no flagged subject, saving continues without a prompt.
            if (!badSubjs.Any())
            {
                return true;
            }

         
            // Only flagged subjects that the schedule service knows are listed, sorted by code
            // with a two-digit code, so code 7 becomes "07 - " followed by its name.
            var subjsNames =
                _scheduleLoaderService.GetSubjects()
                    .Where(x => badSubjs.Contains(x.Code))
                    .OrderBy(x => x.Code)
                    .Select(x => string.Format("{0:00} - {1}", x.Code, x.Name));

            string msg =
                "Для некоторых предметов введены не все пароли. Печать ЭМ по указанным ниже предметам будет недоступна без ввода недостающих паролей. " + Environment.NewLine +
                "Продолжить сохранение файла? " + Environment.NewLine + Environment.NewLine +
                "Перечень предметов без введенного пароля:" + Environment.NewLine +
                 string.Join(Environment.NewLine, subjsNames);

            // The dialog is owned by the view's control, and only Yes lets saving continue.
            if (MessageBox.Show(ViewControl,
                                msg,
                                "Сохранение ключа по паролю",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A password is saved only if no record with the same exam date and text exists. On every
        /// call the view is told whether a duplicate was found, and on success the input is
        /// cleared.
        /// </summary>
        private void View_SaveKeyPassword(KeyPassword obj)
        {
            var keyExisted = Datasource.Get<KeyPassword>(x => x.ExamDate == obj.ExamDate && x.Pass == obj.Pass);
            if (keyExisted == null)
            {
                Datasource.Save(obj);
                View.ClearPassword();
            }
            View.ShowDuplicatePasswordError(keyExisted != null);
            // The list is reloaded for the selected exam date, not for obj.ExamDate.
            var filterDate = _selectedExamHelper.SelectedExam ?? DateTime.MinValue;
            View.Passwords = new BindingListView<KeyPassword>(Datasource.GetAll<KeyPassword>(x => x.ExamDate == filterDate).ToList());
            
            
        }

        private void view_Loaded(object sender, EventArgs e)
        {
            // When there is no station info, the region and station codes stay 0.
            var stationInfo = Datasource.Get<StationInfo>();
            var regioncode = 0;
            var stationcode = 0;
            if (stationInfo != null)
            {
                regioncode = stationInfo.RegionCode;
                stationcode = stationInfo.StationCode;
            }

            View.ExamDate = _selectedExamHelper.SelectedExam ?? DateTime.MinValue;
            View.RegionCode = regioncode;
            View.StationCode = stationcode;
            var filterDate = _selectedExamHelper.SelectedExam ?? DateTime.MinValue;
            View.Passwords = new BindingListView<KeyPassword>(Datasource.GetAll<KeyPassword>(x => x.ExamDate == filterDate).ToList());
            // The region code is padded to two digits and the station code to four, so region 5
            // and station 123 give "050123" before it is passed to Encode with the given alphabet.
            View.Code = string.Format("{0:00}{1:0000}", regioncode, stationcode).Encode("АБВГДЕ");

            // InitForm runs through DoInvoke on the view's control only after all view properties
            // have been set.
            ViewControl.DoInvoke(() =>
            {
                this.View.InitForm();
            });
        }

        private void View_DeleteKeyPassword(KeyPassword obj)
        {
            // The record is looked up again by Key and nothing is deleted if it is already gone;
            // the list is refreshed in either case.
            var keyExisted = Datasource.Get<KeyPassword>(x => x.Key == obj.Key);
            if (keyExisted != null)
            {
                Datasource.Delete(keyExisted);
            }
            var filterDate = _selectedExamHelper.SelectedExam ?? DateTime.MinValue;
            View.Passwords = new BindingListView<KeyPassword>(Datasource.GetAll<KeyPassword>(x => x.ExamDate == filterDate).ToList());
        }

        Control IPasswordPresenter.ViewControl
        {
            get { return ViewControl; }
        }
    }
}
