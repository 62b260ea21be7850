namespace Data.Transfer.Enities
{
    /// <summary>
    /// An auditorium's recorded oral answers: the number of works and of expected participants.
    /// </summary>
    public class VoiceAuditoryPackage : IAuditoryPackage
    {
        public int AuditoryCode { get; set; }

        public int WorksCount { get; set; }

        public int? ParticipantCount { get; set; }
    }
}
