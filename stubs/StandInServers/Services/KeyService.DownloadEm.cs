// Stand-in for the federal portal's KeyService.svc: the exams the download EM page offers for a request.
using System.Linq;
using ClientConnectors.DataContracts.Federal;

namespace StandInServers.Services
{
    public partial class KeyService
    {
        /// <summary>Every exam of the state, of the portal's exam type.</summary>
        public ExamDto[] GetExams() => _standIn.Store.Read(s => s.Exams.Select(x => ToDto(s, x)).ToArray());

        internal static ExamDto ToDto(State s, Exam exam)
        {
            return new ExamDto
            {
                ExamGlobalID = exam.GlobalId,
                SubjectCode = exam.SubjectCode,
                SubjectName = exam.SubjectName,
                ExamDate = exam.Date,
                ExamType = (int)s.PortalType
            };
        }
    }
}
