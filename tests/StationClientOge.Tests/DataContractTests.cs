/*
 * Round-trips objects through DataContractSerializer and Json.NET. It checks three things: values
 * set only in constructors survive, ComplectInfoDto's ExamDate comes back without its time of day,
 * and UploadedProcent counts a zero-byte file as fully uploaded.
 */
namespace StationClientOge.Tests;

using System;
using System.IO;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using RegionService.Infrastructure.Dto;
using Scheduler.Core.Enums;
using StationClient.Core.DatabaseEntities;
using Xunit;

public class DataContractTests
{
  /// <summary>
  /// Writes the item to a MemoryStream, rewinds it, and reads it back; without the rewind,
  /// ReadObject would start at the end of the stream.
  /// </summary>
  private static T RoundTrip<T>(T item)
  {
    var serializer = new DataContractSerializer(typeof(T));
    using var stream = new MemoryStream();
    serializer.WriteObject(stream, item);
    stream.Position = 0;
    return (T)serializer.ReadObject(stream);
  }

  [Fact]
  public void MembersSetOnlyByTheConstructorCrossTheDataContractSerializer()
  {
    var subject = RoundTrip(new Evvetia.DataTransfer.Subject(2, "Математика", SubjectType.None));
    Assert.Equal((2, "Математика"), (subject.Code, subject.Name));

    var autorization = RoundTrip(new Autorization(true, AutorizationType.AuthForMainKey));
    Assert.Equal((true, AutorizationType.AuthForMainKey), (autorization.IsAuthorizated, autorization.Type));
  }

  [Fact]
  public void RegionDtosReadTheirOwnJsonAndAZeroByteFileIsFullyUploaded()
  {
    var json = JsonConvert.SerializeObject(new ComplectInfoDto { RegionCode = 50, ExamDate = new DateTime(2024, 6, 5, 14, 30, 0) });
    var dto = JsonConvert.DeserializeObject<ComplectInfoDto>(json);
    // The time 14:30 is lost on the way back, leaving midnight of the same day.
    Assert.Equal((50, new DateTime(2024, 6, 5)), (dto.RegionCode, dto.ExamDate));

    // Zero bytes out of zero gives 100 rather than a division by zero.
    Assert.Equal(100m, new UploadStaticticDto { FileSize = 0, Uploaded = 0 }.UploadedProcent);
  }
}
