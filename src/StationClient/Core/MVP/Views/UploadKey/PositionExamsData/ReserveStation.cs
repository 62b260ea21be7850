/*
 * Supplies auditorium and position choices from ReserveStation rows only. Auditoriums lists each
 * auditorium with rows for the subject. Positions offers reserve positions that occur in every
 * such auditorium, minus rows whose hash matches a row in the chosen auditorium already listing
 * the subject. Lists longer than one item get a leading placeholder with code 0 and a dashed
 * label.
 */
using ClientConnectors.DataContracts.Federal;
using Evvetia.ProtocolEntities.Enums;
using System.Collections.Generic;
using System.Linq;

namespace StationClient.Core.MVP.Views.UploadKey.PositionExamsData
{
	internal class ReserveStation : BasePositionExamsData
	{
		public ReserveStation(IEnumerable<PositionExamDto> dto)
			: base(dto.Where(x => x.DataType == ReportTypes.ReserveStation))
		{ }

		public override IList<System.Tuple<int, string>> Auditoriums(int subjectCode)
		{
			System.Collections.Generic.IEnumerable<System.Tuple<int, string>> downloadedAuditoriums = null;

			// Auditorium 7 becomes (7, "0007"). KeyExistOnSubject is not consulted here.
			downloadedAuditoriums = Dto.Where(x => x.SubjectCode == subjectCode)
				.GroupBy(x => x.AuditoriumCode)
				.OrderBy(x => x.Key)
				.Select(x => new System.Tuple<int, string>(x.Key, $"{x.Key:0000}"))
				.ToArray();

			if (downloadedAuditoriums.Count() > 1)
			{
				downloadedAuditoriums = new System.Tuple<int, string>[] { new System.Tuple<int, string>(0, "----") }.Union(downloadedAuditoriums);
			}

			return downloadedAuditoriums.ToList();
		}

		public override IList<System.Tuple<int, string>> Positions(
			int auditoriumCode,
			int subjectCode)
		{
			var auditoriums = Dto.Where(x => x.SubjectCode == subjectCode)
				.GroupBy(x => x.AuditoriumCode)
				.Select(x => x.Key)
				.ToList();

			// A position is kept only when every auditorium with the subject has a reserve row
			// with that number.
			var stationsInAllAuditorium = Dto.Where(x => x.IsReserve && x.SubjectCode == subjectCode)
				.GroupBy(x => x.PositionNumber)
				.Where(x => auditoriums.All(a => x.Any(y => y.AuditoriumCode == a)));

			var excludedHash = Enumerable.Empty<string>();
			// These are hashes of reserve rows in the chosen auditorium that already list the
			// subject in KeyExistOnSubject. Matching rows are filtered out next.
			excludedHash = Dto.Where(x => x.IsReserve && x.SubjectCode == subjectCode
					&& x.KeyExistOnSubject != null && x.KeyExistOnSubject.Any(z => z == subjectCode))
				.Where(x => x.AuditoriumCode == auditoriumCode)
				.Select(x => x.Hash);

			var downloadedStations = Dto.Where(x => x.IsReserve)
				.Where(z => !excludedHash.Contains(z.Hash))
				.Where(x => x.AuditoriumCode == (x.AuditoriumCodeUploaded != 0 ? x.AuditoriumCodeUploaded : x.AuditoriumCode))
				.Where(x => x.AuditoriumCode == auditoriumCode && x.SubjectCode == subjectCode && stationsInAllAuditorium.Any(p => p.Key == x.PositionNumber))
				.GroupBy(x => x.PositionNumber)
				.OrderBy(x => x.Key)
				.Select(x => new System.Tuple<int, string>(x.Key, $"{x.Key:00}"));

			// With several positions, (0, "--") comes first, followed by entries such as (4,
			// "04").
			if (downloadedStations.Count() > 1)
			{
				downloadedStations = new System.Tuple<int, string>[] { new System.Tuple<int, string>(0, "--") }.Union(downloadedStations);
			}

			return downloadedStations.ToList();
		}
	}
}
