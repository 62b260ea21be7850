/*
 * Writes a password-protected zip with SharpZipLib into a temporary folder that each test owns. It
 * then checks that CompressFiles.ZipDeCompress restores a binary file byte for byte, and also a
 * file inside a subfolder. A wrong password must throw. The test runs once with AES-256 entries
 * and once with AESKeySize 0, which in SharpZipLib means the classic ZipCrypto encryption.
 */
namespace StationClientOge.Tests;

using System;
using System.IO;
using Evvetia.Compress;
using Evvetia.Compress.Sources;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

public class CompressTests : IDisposable
{
  /// <summary>
  /// xunit makes a new instance for every test case and then calls Dispose, which deletes this
  /// folder with everything in it.
  /// </summary>
  private readonly string _dir = Path.Combine(Path.GetTempPath(), "compress-" + Guid.NewGuid().ToString("N"));

  public CompressTests() => Directory.CreateDirectory(_dir);

  public void Dispose() => Directory.Delete(_dir, true);

  [Theory]
  [InlineData(256)]
  [InlineData(0)]
  public void PasswordZipUnpacksWithItsFolders(int aesKeySize)
  {
    var zipPath = Path.Combine(_dir, "pdf.zip");
    var pdf = new byte[50000];
    // A fixed seed makes the 50000 bytes the same on every run.
    new Random(1).NextBytes(pdf);
    using (var zip = new ZipOutputStream(File.Create(zipPath)) { Password = "секрет-42" })
    {
      // IsUnicodeText stores the entry name as UTF-8, so the Cyrillic file name comes back
      // unchanged.
      zip.PutNextEntry(new ZipEntry("Вариант 1.pdf") { AESKeySize = aesKeySize, IsUnicodeText = true });
      zip.Write(pdf, 0, pdf.Length);
      zip.PutNextEntry(new ZipEntry("sub/readme.txt") { AESKeySize = aesKeySize });
      var text = System.Text.Encoding.UTF8.GetBytes("text");
      zip.Write(text, 0, text.Length);
    }

    var output = Path.Combine(_dir, "out");
    CompressFiles.ZipDeCompress(new DecompressArgument { Password = "секрет-42", Source = new ZipFileSource(zipPath), OutputDirectory = output });

    Assert.Equal(pdf, File.ReadAllBytes(Path.Combine(output, "Вариант 1.pdf")));
    Assert.Equal("text", File.ReadAllText(Path.Combine(output, "sub", "readme.txt")));
    // ThrowsAny accepts any exception type, so the check holds however the library reports the bad
    // password.
    Assert.ThrowsAny<Exception>(() => CompressFiles.ZipDeCompress(new DecompressArgument
      { Password = "wrong", Source = new ZipFileSource(zipPath), OutputDirectory = Path.Combine(_dir, "bad") }));
  }
}
