/*
 * Supplies auditorium and position choices from KegeReserveStation rows only. Auditoriums lists
 * each auditorium that has rows for the subject, without checking KeyExistOnSubject. Positions
 * keeps reserve positions present in every such auditorium. It then drops rows whose hash matches
 * a row in the chosen auditorium that already lists the subject. Lists with more than one item
 * gain a leading dashed placeholder.
 */
using ClientConnectors.DataContracts.Federal;
using Evvetia.ProtocolEntities.Enums;
using System.Collections.Generic;
using System.Linq;

namespace StationClient.Core.MVP.Views.UploadKey.PositionExamsData
{
	internal class KegeReserveStation : BasePositionExamsData
	{
		public KegeReserveStation(IEnumerable<PositionExamDto> dto)
			: base(dto.Where(x => x.DataType == ReportTypes.KegeReserveStation))
		{ }

		public override IList<System.Tuple<int, string>> Auditoriums(int subjectCode)
		{
			System.Collections.Generic.IEnumerable<System.Tuple<int, string>> downloadedAuditoriums = null;

			downloadedAuditoriums = Dto.Where(x => x.SubjectCode == subjectCode)
				.GroupBy(x => x.AuditoriumCode)
				.OrderBy(x => x.Key)
				.Select(x => new System.Tuple<int, string>(x.Key, $"{x.Key:0000}"));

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
			// These are all auditorium codes that have at least one row for the subject.
			var auditoriums = Dto
				.Where(x => x.SubjectCode == subjectCode)
				.GroupBy(x => x.AuditoriumCode)
				.Select(x => x.Key)
				.ToList();

			// A position survives only if each of those auditoriums has a reserve row with that
			// number. For example, with auditoriums {1, 2}, position 3 seen only in auditorium 1
			// is dropped.
			var stationsInAllAuditorium = Dto.Where(x => x.IsReserve && x.SubjectCode == subjectCode)
				.GroupBy(x => x.PositionNumber)
				.Where(x => auditoriums.All(a => x.Any(y => y.AuditoriumCode == a)));

			var excludedHash = Enumerable.Empty<string>();
			// These are the hashes of reserve rows in the chosen auditorium whose
			// KeyExistOnSubject already contains the subject. Any row sharing such a hash is
			// excluded below.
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

			if (downloadedStations.Count() > 1)
			{
				downloadedStations = new System.Tuple<int, string>[] { new System.Tuple<int, string>(0, "--") }.Union(downloadedStations);
			}

			return downloadedStations.ToList();
		}
	}
}
