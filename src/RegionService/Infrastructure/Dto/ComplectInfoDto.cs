/*
 * Carries, for one region, station, exam date and subject, the completeness, fullness and
 * transfer-readiness flags with a change time. ExamDateConverter writes the exam date as a date
 * with a zeroed time and reads it back with the time cut off.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace RegionService.Infrastructure.Dto
{
    public class ComplectInfoDto
    {
        public int RegionCode { get; set; }
        public int StationCode { get; set; }
        /// <summary>
        /// The converter keeps only the date, so any time of day on ExamDate is lost on a JSON
        /// round trip.
        /// </summary>
        [JsonConverter(typeof(ExamDateConverter))]
        public DateTime ExamDate { get; set; }
        public int SubjectCode { get; set; }

        public bool IsComplect { get; set; }
        public bool IsFull { get; set; }
        /// <summary>
        /// Has no converter, so unlike ExamDate it keeps its full time in JSON.
        /// </summary>
        public DateTime ChangeDate { get; set; }
        public bool IsReadyToTransfer { get; set; }
    }

    public class ExamDateConverter : JsonConverter<DateTime>
    {
        /// <summary>
        /// Emits the time part as literal zeros, so 31 May 2021 at 14:20 is written as 2021-05-31
        /// 00:00:00.000.
        /// </summary>
        public override void WriteJson(JsonWriter writer, DateTime value, JsonSerializer serializer) => writer.WriteValue(value.ToString("yyyy-MM-dd 00:00:00.000"));

        /// <summary>
        /// Reads a token already parsed as a date as well as the string WriteJson writes.
        /// </summary>
        public override DateTime ReadJson(JsonReader reader, Type objectType, DateTime existingValue, bool hasExistingValue, JsonSerializer serializer) => Convert.ToDateTime(reader.Value, CultureInfo.InvariantCulture).Date;
    }
}
