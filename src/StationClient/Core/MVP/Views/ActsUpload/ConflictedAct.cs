/*
 * Holds one act or protocol that is in conflict, together with the reason for the conflict. An
 * instance is built from either an upload-history record or a protocol report, and both sources
 * fill the same station, subject, position, computer-hash and reserve fields. ToString joins these
 * fields into a single readable line.
 */
using Evvetia.Extension;

namespace StationClient.Core.MVP.Views.ActsUpload
{
    public class ConflictedAct
    {
        /// <summary>
        /// Leaves every property at its default value, so SubjectName and ComputerUniqueHash stay
        /// null and PositionNumber has no value.
        /// </summary>
        public ConflictedAct()
        {

        }

        public ConflictedAct(ClientConnectors.DataContracts.Federal.UploadHistory uploadHistory, ConflictReasonType conflictReasonType)
        {
            StationType = uploadHistory.StationType;
            SubjectCode = uploadHistory.SubjectCode;
            SubjectName = uploadHistory.SubjectName;
            PositionNumber = uploadHistory.PositionNumber;
            ComputerUniqueHash = uploadHistory.ComputerUniqueHash;
            IsReserve = uploadHistory.IsReserve;
            ConflictReasonType = conflictReasonType;
        }
        public ConflictedAct(Evvetia.ProtocolEntities.BaseReport baseReport, ConflictReasonType conflictReasonType)
        {
            // The report type is converted to StationType by a numeric enum cast, so the two enums
            // must share underlying values for the mapping to be correct.
            StationType = (Evvetia.Common.Infrastructure.Enums.StationType)baseReport.ReportTypes.GetCustom<Evvetia.ProtocolEntities.Enums.ReportTypes>();
            SubjectCode = baseReport.SubjectCode;
            SubjectName = baseReport.SubjectName;
            PositionNumber = baseReport.PositionNumber;
            ComputerUniqueHash = baseReport.ComputerUniqueHash;
            IsReserve = baseReport.IsReserve;
            ConflictReasonType = conflictReasonType;
        }

        public Evvetia.Common.Infrastructure.Enums.StationType StationType { get; set; }

        public int SubjectCode { get; set; }

        public string SubjectName { get; set; }

        public int? PositionNumber { get; set; }

        public string ComputerUniqueHash { get; set; }

        public bool IsReserve { get; set; }

        public ConflictReasonType ConflictReasonType { get; set; }

        public override string ToString()
        {
            // If PositionNumber has no value, it interpolates as an empty string. The IsReserve
            // flag picks between the reserve label and the main label.
            return $"{StationType.GetDescription()} {(IsReserve ? "(резервная)" : "(основная)")}, компьютер №{PositionNumber}, причина конфликта: {ConflictReasonType.GetDescription()}";
        }
    }
}
