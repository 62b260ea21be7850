/*
 * Wraps one upload-history record for display. Most properties pass record values straight
 * through. Others derive text labels, status icons, deletion eligibility and error flags from the
 * station type, reserve flag, upload values, stored data ids, exam date and IsSeating. The enable
 * flag given at construction gates deletion only. Every property reads the wrapped record, so an
 * item made with the parameterless constructor throws on any property access.
 */
using ClientConnectors.DataContracts.Federal;
using Evvetia.Common.Infrastructure.Enums;
using Evvetia.Extension;
using System;
using System.Drawing;

namespace StationClient.Core.MVP.Views.ActsUpload
{
    public class UploadHistoryItem
    {
        /// <summary>
        /// Values are read from this record on each access and are not copied. The only exception
        /// is the cached station description.
        /// </summary>
        private readonly UploadHistory _uploadHistory;

        /// <summary>
        /// Lazily filled cache for StationTypeDescription.
        /// </summary>
        private string _stationTypeDescription;
        /// <summary>
        /// When false, ActCanDelete and ProtocolCanDelete both return false. The state icons then
        /// fall back to the blank image unless an uploaded or error state applies.
        /// </summary>
        private readonly bool _enable;

        public UploadHistoryItem()
        {
        }

        public UploadHistoryItem(UploadHistory uploadHistory, bool enable)
        {
            _uploadHistory = uploadHistory;
            _enable = enable;
        }

        public string StationTypeDescription
        {
            get
            {
                // An empty description counts as not cached, so it is recomputed on every read.
                if (string.IsNullOrEmpty(_stationTypeDescription))
                {
                    _stationTypeDescription = StationType.GetDescription();
                }
                return _stationTypeDescription;
            }
        }

        public string SubjectName => _uploadHistory.SubjectName;

        public int SubjectCode => _uploadHistory.SubjectCode;

        public UploadedDataStatus? ActUplodeState => _uploadHistory.ActUplodeState;

        public UploadedDataStatus? ProtocolUplodeState => _uploadHistory.ProtocolUplodeState;

        /// <summary>
        /// The checks run in priority order: uploaded, then upload error, then the delete icon when
        /// deletion is allowed, and otherwise a blank image. For example, state NotUploaded with an
        /// act id, no protocol id and enable set to true gives the delete icon.
        /// </summary>
        public Bitmap ActStateImage
        {
            get
            {
                if (_uploadHistory.ActUplodeState.HasValue && _uploadHistory.ActUplodeState.Value == UploadedDataStatus.IsUploaded)
                {
                    return StationClient.Core.Properties.Resources.IsUploaded;
                }
                if (_uploadHistory.ActUplodeState.HasValue && _uploadHistory.ActUplodeState.Value == UploadedDataStatus.UploadError)
                {
                    return StationClient.Core.Properties.Resources.UploadError;
                }
                if (ActCanDelete)
                {
                    return StationClient.Core.Properties.Resources.deleteActsJournals;
                }
                return StationClient.Core.Properties.Resources.empty_16;
            }
        }

        public Bitmap ProtocolStateImage
        {
            get
            {
                if (_uploadHistory.ProtocolUplodeState.HasValue && _uploadHistory.ProtocolUplodeState.Value == UploadedDataStatus.IsUploaded)
                {
                    return StationClient.Core.Properties.Resources.IsUploaded;
                }
                if (_uploadHistory.ProtocolUplodeState.HasValue && _uploadHistory.ProtocolUplodeState.Value == UploadedDataStatus.UploadError)
                {
                    return StationClient.Core.Properties.Resources.UploadError;
                }
                if (ProtocolCanDelete)
                {
                    return StationClient.Core.Properties.Resources.deleteActsJournals;
                }
                return StationClient.Core.Properties.Resources.empty_16;
            }
        }

        public bool ActCanDelete
        {
            get
            {
                // An act can be deleted only while it has a stored id and its state is
                // NotUploaded. A stored protocol id blocks act deletion.
                if (_uploadHistory.ActUploadedDataId.HasValue && !_uploadHistory.ProtocolUploadedDataId.HasValue && _uploadHistory.ActUplodeState.HasValue && _uploadHistory.ActUplodeState.Value == UploadedDataStatus.NotUploaded)
                {
                    return _enable;
                }
                return false;
            }
        }

        public bool ProtocolCanDelete
        {
            get
            {
                // Unlike act deletion, protocol deletion does not depend on whether an act exists.
                if (_uploadHistory.ProtocolUploadedDataId.HasValue && _uploadHistory.ProtocolUplodeState.HasValue && _uploadHistory.ProtocolUplodeState.Value == UploadedDataStatus.NotUploaded)
                {
                    return _enable;
                }
                return false;
            }
        }

        public string Subject
        {
            get
            {
                // Review stations always show the all-subjects label, whatever the code. A code of
                // 0 shows a dash. Any other code is zero-padded to two digits, so code 5 appears
                // as "05 - " followed by the subject name.
                if (StationType == StationType.Review)
                {
                    return "Все предметы";
                }
                if (SubjectCode == 0)
                {
                    return "-";
                }
                return $"{SubjectCode:00} - {SubjectName}";
            }
        }

        public string Reserve
        {
            get
            {
                // Reserve records are marked with a single letter, and main records get an empty
                // string.
                if (!IsReserve)
                {
                    return "";
                }
                return "Р";
            }
        }

        public DateTime? SeatingDate => _uploadHistory.SeatingDate;

        public string AuditoriumName => _uploadHistory.AuditoriumName;

        public int AuditoriumCode => _uploadHistory.AuditoriumCode;

        public bool IsReserve => _uploadHistory.IsReserve;

        public StationType StationType => _uploadHistory.StationType;

        public int? PositionNumber => _uploadHistory.PositionNumber;

        public string ActUploded
        {
            get
            {
                // A missing upload value shows the not-transferred label. Otherwise the value's
                // own ToString is shown.
                if (!_uploadHistory.ActUploded.HasValue)
                {
                    return "Не передан";
                }
                return _uploadHistory.ActUploded.ToString();
            }
        }

        public string ProtocolUploded
        {
            get
            {
                // Review is tested before the null check, so Review stations never report a
                // missing protocol.
                if (_uploadHistory.StationType == StationType.Review)
                {
                    return "Не предусмотрен";
                }
                if (!_uploadHistory.ProtocolUploded.HasValue)
                {
                    return "Не передан";
                }
                return _uploadHistory.ProtocolUploded.ToString();
            }
        }

        public bool ProtocolIsError
        {
            get
            {
                // Review is never an error. Student, and reserve Panel, Scanning or
                // StateExamСommission records, are not errors once a protocol is uploaded or the
                // exam date is after today. Every other case goes through the inner check. For
                // example, a main Panel with no protocol and an exam yesterday gives true.
                if (_uploadHistory.StationType != StationType.Review && (_uploadHistory.StationType != StationType.Student || (!_uploadHistory.ProtocolUploded.HasValue && !(_uploadHistory.ExamDate > DateTime.Now.Date))) && (_uploadHistory.StationType != StationType.Panel || !_uploadHistory.IsReserve || (!_uploadHistory.ProtocolUploded.HasValue && !(_uploadHistory.ExamDate > DateTime.Now.Date))) && (_uploadHistory.StationType != StationType.Scanning || !_uploadHistory.IsReserve || (!_uploadHistory.ProtocolUploded.HasValue && !(_uploadHistory.ExamDate > DateTime.Now.Date))) && (_uploadHistory.StationType != StationType.StateExamСommission || !_uploadHistory.IsReserve || (!_uploadHistory.ProtocolUploded.HasValue && !(_uploadHistory.ExamDate > DateTime.Now.Date))))
                {
                    // If a protocol is uploaded or the exam is still ahead, the error depends only
                    // on IsSeating. With no protocol and the exam today or earlier, the result is
                    // an error.
                    if (_uploadHistory.ProtocolUploded.HasValue || _uploadHistory.ExamDate > DateTime.Now.Date)
                    {
                        return !_uploadHistory.IsSeating;
                    }
                    return true;
                }
                return false;
            }
        }

        public bool ActIsError
        {
            get
            {
                // Reserve Panel, Scanning or StateExamСommission records are never errors. Review
                // and Student records are not errors once an act is uploaded. For example, a
                // Review with no act gives true.
                if ((_uploadHistory.StationType != StationType.Review || !_uploadHistory.ActUploded.HasValue) && (_uploadHistory.StationType != StationType.Student || !_uploadHistory.ActUploded.HasValue) && (_uploadHistory.StationType != StationType.Panel || !_uploadHistory.IsReserve) && (_uploadHistory.StationType != StationType.Scanning || !_uploadHistory.IsReserve) && (_uploadHistory.StationType != StationType.StateExamСommission || !_uploadHistory.IsReserve))
                {
                    // An uploaded act is an error only when IsSeating is false. A missing act is
                    // always an error.
                    if (_uploadHistory.ActUploded.HasValue)
                    {
                        return !_uploadHistory.IsSeating;
                    }
                    return true;
                }
                return false;
            }
        }

        public string ComputerUniqueHash => _uploadHistory.ComputerUniqueHash;

        public string Place => _uploadHistory.Place;

        /// <summary>
        /// These ids decide whether ActCanDelete and ProtocolCanDelete can return true.
        /// </summary>
        public int? ActUploadedDataId => _uploadHistory.ActUploadedDataId;

        public int? ProtocolUploadedDataId => _uploadHistory.ProtocolUploadedDataId;
    }
}
