using ClientConnectors.DataContracts.Federal;
using System.Collections.Generic;
using System.Linq;

namespace StationClient.Core.MVP.Views.UploadKey.PositionExamsData
{
	/// <summary>
	/// Seats of the station's exams that one kind of reserve key request can choose from: the
	/// subjects, their auditoriums and the seats in an auditorium, each as a code and its text.
	/// </summary>
	internal abstract class BasePositionExamsData
	{
		protected BasePositionExamsData(IEnumerable<PositionExamDto> dto)
		{
			Dto = dto.ToList();
		}

		/// <summary>
		/// The records this kind of request works with.
		/// </summary>
		protected IList<PositionExamDto> Dto { get; }

		/// <summary>
		/// Subjects that have an auditorium to choose, ordered by code, shown as "05 - Name".
		/// </summary>
		public IList<System.Tuple<int, string>> Subjects()
		{
			return Dto
				.GroupBy(x => x.SubjectCode)
				.Where(x => Auditoriums(x.Key).Any(a => a.Item1 != 0))
				.OrderBy(x => x.Key)
				.Select(x => new System.Tuple<int, string>(x.Key, $"{x.Key:00} - {x.First().SubjectName}"))
				.ToList();
		}

		public abstract IList<System.Tuple<int, string>> Auditoriums(int subjectCode);

		public abstract IList<System.Tuple<int, string>> Positions(int auditoriumCode, int subjectCode);
	}
}
