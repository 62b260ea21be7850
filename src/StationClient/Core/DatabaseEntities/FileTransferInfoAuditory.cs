/*
 * Holds per-auditorium counts of scanned documents and participants and decides whether they are
 * consistent. Auditory code 7777 follows its own rules. IsCorrected combines whether a comment is
 * required and present with whether the participant figures add up. Example: with expected 20, 18
 * registration blanks and Absent 2, CorrectionIsValid is true, but 20 differs from 18, so
 * IsNeedComment is true and IsCorrected needs a non-empty Comment.
 */
namespace StationClient.Core.DatabaseEntities
{
    public class FileTransferInfoAuditory
    {
        public int AuditoryCode { get; set; }
        public string AuditoryName { get; set; }
        public int RegistrationBlanks { get; set; }
        public int Blank1Count { get; set; }
        public int Blank2Sh1Count { get; set; }
        public int Blank2Sh2Count { get; set; }
        public int DopCount { get; set; }
        public int VedomostCount { get; set; }
        public int FormsCount { get; set; }
        public int BadFormatCount { get; set; }
        public int ExpectedParticipants { get; set; }
        public int? ExpectedParticipantsCorrection { get; set; }
        public int? Absent { get; set; }
        public int? Violation { get; set; }
        public int? Aborted { get; set; }
        public string Comment { get; set; }

        public bool IsCorrected => this.IsValid();

        public bool IsNeedComment
        {
            get
            {
                // For code 7777, a comment is required once any registration, blank or DopCount
                // tally is above zero.
                if (AuditoryCode == 7777)
                {
                    return RegistrationBlanks > 0 || Blank1Count > 0 || Blank2Sh1Count > 0 || Blank2Sh2Count > 0 || DopCount > 0;
                }

                // Otherwise a comment is required when no participants are expected or the
                // expected count differs from the registration blanks, even if absences explain
                // the gap.
                return ExpectedParticipants == 0 || ExpectedParticipants != RegistrationBlanks;
            }
        }

        public bool CorrectionIsValid
        {
            get
            {
                if (AuditoryCode == 7777)
                {
                    return true;
                }

                // Without a correction, blanks plus absences must equal ExpectedParticipants; a
                // null Absent counts as 0.
                if (!ExpectedParticipantsCorrection.HasValue && RegistrationBlanks + (Absent.GetValueOrDefault(0)) == ExpectedParticipants)
                {
                    return true;
                }
                // With a correction, blanks plus absences must equal the corrected value instead,
                // so the original expected count is ignored.
                if (ExpectedParticipantsCorrection.HasValue && (RegistrationBlanks + (Absent.GetValueOrDefault(0)) == (ExpectedParticipantsCorrection.GetValueOrDefault())))
                {
                    return true;
                }
                return false;
            }
        }

        private bool IsValid()
        {
            if (AuditoryCode == 7777)
            {
                return IsNeedComment ? !string.IsNullOrEmpty(Comment) : true;
            }

            return (IsNeedComment ? !string.IsNullOrEmpty(Comment) : true) && CorrectionIsValid;
        }
    }
}
