/*
 * Supplies auditorium and position choices from every row that is not a KegeReserveStation report.
 * Only rows whose KeyExistOnSubject contains the subject are kept. Both methods group by code,
 * sort ascending and zero-pad the label. When more than one choice results, a placeholder with
 * code 0 and a dashed label is put first.
 */
using ClientConnectors.DataContracts.Federal;
using Evvetia.ProtocolEntities.Enums;
using System.Collections.Generic;
using System.Linq;

namespace StationClient.Core.MVP.Views.UploadKey.PositionExamsData
{
	internal class ExistStation : BasePositionExamsData
	{
		public ExistStation(IEnumerable<PositionExamDto> dto)
			: base(dto.Where(x => x.DataType != ReportTypes.KegeReserveStation))
		{ }

		public override IList<System.Tuple<int, string>> Auditoriums(int subjectCode)
		{
			// Auditorium 12 becomes (12, "0012").
			var downloadedAuditoriums = Dto
				.Where(x => x.SubjectCode == subjectCode)
				.Where(x => x.KeyExistOnSubject != null && x.KeyExistOnSubject.Contains(subjectCode))
				.GroupBy(x => x.AuditoriumCode)
				.OrderBy(x => x.Key)
				.Select(x => new System.Tuple<int, string>(x.Key, $"{x.Key:0000}"));

			// With zero or one auditorium, no placeholder is added. Union keeps the placeholder
			// first and the sorted order after it.
			if (downloadedAuditoriums.Count() > 1)
			{
				downloadedAuditoriums = new System.Tuple<int, string>[]{ new System.Tuple<int, string>(0, "----") }
					.Union(downloadedAuditoriums);
			}

			return downloadedAuditoriums.ToList();
		}

		public override IList<System.Tuple<int, string>> Positions(
			int auditoriumCode, 
			int subjectCode)
		{
			var downloadedStations = Dto
				.Where(x => x.AuditoriumCode == auditoriumCode)
				.Where(x => x.AuditoriumCode == x.AuditoriumCodeUploaded)
				.Where(x => x.SubjectCode == subjectCode)
				.Where(x => x.KeyExistOnSubject != null && x.KeyExistOnSubject.Contains(subjectCode))
				.GroupBy(x => x.PositionNumber)
				.OrderBy(x => x.Key)
				.Select(x => new System.Tuple<int, string>(x.Key, $"{x.Key:00}"));

			if (downloadedStations.Count() > 1)
			{
				downloadedStations = new System.Tuple<int, string>[] { new System.Tuple<int, string>(0, "--") }.Union(downloadedStations);
			}

			return downloadedStations.ToList();
		}
	}
}
