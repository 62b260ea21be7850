/*
 * Builds packages in memory with PackageFile and reads them with DataPackageSerialiser. The checks
 * cover the header metadata, the kind of each auditorium and the hash. Package writes a header and
 * a 5000-byte body, optionally broken, and rewinds the stream so that the reader starts at the
 * beginning. A broken package must fail the hash check and still give its metadata, while text
 * that is no package must throw.
 */
namespace StationClientOge.Tests;

using System.IO;
using System.Linq;
using Data.Transfer.Enities;
using Evvetia.Common.Infrastructure.Enums;
using PackageWriter;
using Xunit;

public class DataPackageTests
{
  private static MemoryStream Package(TypeFile type, bool voice, bool broken)
  {
    var stream = new MemoryStream();
    // Region 50, station 1234, a date string, subject 2 with its name, auditorium codes 1 and
    // 7777, and the voice flag.
    var header = PackageFile.Header(type, 50, 1234, "05.06.2024", 2, "Математика", new[] { 1, 7777 }, voice);
    // Casting to byte makes the body repeat 0 to 255.
    PackageFile.Write(stream, header, Enumerable.Range(0, 5000).Select(i => (byte)i).ToArray(), broken);
    stream.Position = 0;
    return stream;
  }

  [Fact]
  public void ReadsTheMetadataAndChecksTheHashOfABlankPackage()
  {
    var serialiser = new DataPackageSerialiser();
    using var stream = Package(TypeFile.Blank, false, false);

    var package = serialiser.ReadDataPackageMetadata(stream);
    Assert.Equal(TypeFile.Blank, package.File);
    Assert.Equal((50, 1234, "05.06.2024", 2, "Математика"),
      (package.RegionCode, package.StationCode, package.ExamDate, package.SubjectCode, package.SubjectName));
    // The last auditorium is the one with code 7777, the last in the codes array.
    var auditory = Assert.IsType<AuditoryPackage>(package.Auditorium.Last());
    Assert.Equal(7777, auditory.AuditoryCode);
    Assert.Equal(9, auditory.ScanDocuments.Count(d => d.DocType == BlankBarcodeType.Blank1));

    // Reading the metadata moved the stream, so it is rewound before CheckHash reads it again from
    // the start.
    stream.Position = 0;
    Assert.True(serialiser.CheckHash(stream));
  }

  [Fact]
  public void KegeAndVoiceAuditoriumsKeepTheirKind()
  {
    var serialiser = new DataPackageSerialiser();
    Assert.All(serialiser.ReadDataPackageMetadata(Package(TypeFile.Kege, false, false)).Auditorium,
      a => Assert.Equal(10, Assert.IsType<KegeAuditoryPackage>(a).WorksCount));
    Assert.All(serialiser.ReadDataPackageMetadata(Package(TypeFile.Blank, true, false)).Auditorium,
      a => Assert.IsType<VoiceAuditoryPackage>(a));
  }

  [Fact]
  public void RejectsABrokenPackageAndAFileThatIsNoPackage()
  {
    var serialiser = new DataPackageSerialiser();
    Assert.False(serialiser.CheckHash(Package(TypeFile.Blank, false, true)));
    // The header is still read from a broken package, so the metadata does not depend on the hash.
    Assert.Equal(1234, serialiser.ReadDataPackageMetadata(Package(TypeFile.Blank, false, true)).StationCode);
    Assert.ThrowsAny<System.Exception>(() =>
      serialiser.ReadDataPackageMetadata(new MemoryStream(System.Text.Encoding.UTF8.GetBytes("%PDF-1.4 not a package"))));
  }
}
