/*
 * Checks the OGE token from issue to use. A FederalTokenIssuer makes one token for region 77,
 * station 101, and every test deserializes those bytes afresh through ReadToken. The tests check
 * the token's password with RsaCheckTokenService and load it into RsaCryptoService with and
 * without the password. They also drive LogInFormService through a scripted password queue, sign
 * and verify serialized reports, keep the token in a db4o file and read code strings with the
 * DeCompress and Encode extensions. The shared Lazy builds the issuer and token once, on first
 * use.
 */
namespace StationClientOge.Tests;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Db4objects.Db4o;
using Evvetia.Crypto.Infrastructure.Extensions;
using Evvetia.Crypto.Interfaces;
using Evvetia.Crypto.Interfaces.Entities;
using Evvetia.Crypto.Interfaces.Exceptions;
using Evvetia.Crypto.Rsa;
using Evvetia.Crypto.Rsa.Entities;
using Evvetia.Crypto.Rsa.Helpers;
using Evvetia.Crypto.UI;
using Evvetia.Crypto.WinForm.UI;
using Evvetia.Serializer.Serializer;
using Evvetia.Serializer.Serializer.SerializeFormatters;
using TokenIssuer;
using Xunit;

public class OgeTokenTests
{
  private const string Password = "Пароль-1";

  // One CA and one token for all tests: RSA key generation is slow under Mono.
  private static readonly Lazy<Tuple<FederalTokenIssuer, byte[]>> Issued = new Lazy<Tuple<FederalTokenIssuer, byte[]>>(() =>
  {
    var issuer = FederalTokenIssuer.Open(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
    return Tuple.Create(issuer, issuer.IssueToken(77, 101, Password));
  });

  /// <summary>
  /// Report and ActReport give the serializer a base type and a derived one, so a round trip read
  /// as the base type can show that the derived type is kept.
  /// </summary>
  public class Report { public string Name { get; set; } public DateTime Date { get; set; } }

  public class ActReport : Report { public List<int> Codes { get; set; } }

  private class Settings { public ICspProvider OgeToken { get; set; } }

  /// <summary>
  /// Plays the password dialog: each AskPassword call takes the next queued answer and returns null
  /// once the queue is empty, which the login test expects to end as Canceled.
  /// </summary>
  private class Login : ILogin
  {
    private readonly Queue<string> _answers;
    public Login(Queue<string> answers) { _answers = answers; }
    public string AskPassword(IntPtr owner, string tokenName) => _answers.Count > 0 ? _answers.Dequeue() : null;
    public void Dispose() { }
  }

  /// <summary>
  /// Collects error texts instead of showing them, in the order they came, so the login test can
  /// compare the whole sequence.
  /// </summary>
  private class Messages : ICspMessage
  {
    public readonly List<string> Shown = new List<string>();
    public void ShowError(IntPtr owner, string message) => Shown.Add(message);
  }

  /// <summary>
  /// Deserializes a new OgeTokenContainer from the issued bytes on every call, so tests that load
  /// or store a token never share one instance; this serializer is given no crypto service.
  /// </summary>
  private static OgeTokenContainer ReadToken() =>
    new CryptoSerializer(new SerializeFormatterOge(), null)
      .Deserialize<OgeTokenContainer>(new MemoryStream(Issued.Value.Item2), new VersionDeserialiser<OgeTokenContainer>());

  [Fact]
  public void IssuedTokenOpensWithItsPasswordOnly()
  {
    var token = ReadToken();
    Assert.Equal(77, token.RegionCode);
    Assert.Equal(101, token.StationCode);

    // Check needs a container and the right password for Ready; a wrong password gives
    // WrongPassword and a null container gives NotFound, without any exception.
    var check = new RsaCheckTokenService(new CryptoHelper());
    Assert.Equal(CheckTokenState.Ready, check.Check(token, Password));
    Assert.Equal(CheckTokenState.WrongPassword, check.Check(token, "wrong"));
    Assert.Equal(CheckTokenState.NotFound, check.Check(null, Password));

    var crypto = new RsaCryptoService(new CryptoHelper());
    // Loading without a password makes only the certificate usable: it is present but has no
    // private key.
    crypto.LoadContainer(token);
    Assert.True(crypto.IsContainerLoaded);
    Assert.Same(token, crypto.GetContainerNames().Single());
    Assert.Contains("CN=ППЭ 101", crypto.GetCertificate().Subject);
    Assert.False(crypto.GetCertificate().HasPrivateKey);

    // A wrong password throws and leaves the earlier load in place, so the certificate still has
    // no private key.
    Assert.Throws<CryptoServiceException>(() => crypto.LoadContainer(token, "wrong"));
    Assert.False(crypto.GetCertificate().HasPrivateKey);

    crypto.LoadContainer(token, Password);
    Assert.True(crypto.GetCertificate().HasPrivateKey);
    Assert.Equal(Issued.Value.Item1.Ca.Subject, crypto.GetCertificate().Issuer);
  }

  [Fact]
  public void LoginDialogAsksAgainAfterAWrongPasswordAndRegistersTheToken()
  {
    var crypto = new RsaCryptoService(new CryptoHelper());
    var messages = new Messages();
    var answers = new Queue<string>(new[] { "wrong", Password });
    // The controller gets a factory, so every ShowDialog creates a new Login over the same answers
    // queue.
    var service = new LogInFormService(new LogInFormController(() => new Login(answers), crypto,
      new RsaCheckTokenService(new CryptoHelper()), messages));

    // Trace: no container is loaded, so the first dialog ends NotFound with the first message and
    // takes no answer. After loading, "wrong" gives the wrong-password message and the dialog asks
    // again, and Password registers the token and opens the private key. The third call finds the
    // queue empty and ends Canceled.
    Assert.Equal(CheckTokenState.NotFound, service.ShowDialog(IntPtr.Zero).State);
    crypto.LoadContainer(ReadToken());
    Assert.Equal(CheckTokenState.Registered, service.ShowDialog(IntPtr.Zero).State);
    Assert.Equal(new[] { "Токен не найден или повреждён", "Пароль к токену указан неверно" }, messages.Shown);
    Assert.True(crypto.GetCertificate().HasPrivateKey);
    Assert.Equal(CheckTokenState.Canceled, service.ShowDialog(IntPtr.Zero).State);
  }

  [Fact]
  public void SerializerRoundTripsAndSignsWithTheOpenedToken()
  {
    var act = new ActReport { Name = "report-1", Date = new DateTime(2024, 5, 20), Codes = new List<int> { 1, 2 } };
    var crypto = new RsaCryptoService(new CryptoHelper());
    var serializer = new CryptoSerializer(new SerializeFormatterOge(), crypto);

    // Without a loaded container the serializer still writes and reads: reading as Report returns
    // the ActReport with its list. Reading the same kind of bytes as an OgeTokenContainer throws
    // SerializationException rather than returning a wrong object.
    var read = Assert.IsType<ActReport>(serializer.Deserialize<Report>(serializer.SerializeAsync(act).Result));
    Assert.Equal(new object[] { act.Name, act.Date, 2 }, new object[] { read.Name, read.Date, read.Codes.Count });
    Assert.Throws<SerializationException>(() => serializer.Deserialize<OgeTokenContainer>(serializer.Serialize(act)));

    // Once the token is opened with its password, the serialized output is signed and still reads
    // back.
    crypto.LoadContainer(ReadToken(), Password);
    var signed = serializer.Serialize(act);
    Assert.Equal("report-1", serializer.Deserialize<Report>(signed).Name);
    var name = Encoding.UTF8.GetBytes("report-1");
    // Finds the first place the UTF-8 name appears in the signed bytes. Index 7 is its last
    // character, so the edit turns report-1 into report-2, and reading must then fail.
    var at = Enumerable.Range(0, signed.Length).First(i => signed.Skip(i).Take(name.Length).SequenceEqual(name));
    signed[at + 7] = (byte)'2';
    Assert.Throws<SerializationException>(() => serializer.Deserialize<Report>(signed));
  }

  [Fact]
  public void TokenIsKeptInTheObjectStore()
  {
    var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
    try
    {
      // The token is stored inside a Settings object, and the file is closed and reopened so the
      // read comes from the file rather than from the open container.
      using (var db = Db4oEmbedded.OpenFile(file))
      {
        db.Store(new Settings { OgeToken = ReadToken() });
        db.Commit();
      }
      using (var db = Db4oEmbedded.OpenFile(file))
      {
        // The property is typed ICspProvider; the reopened object must still be an
        // OgeTokenContainer with the same Key that still accepts the password.
        var token = Assert.IsType<OgeTokenContainer>(db.Query<Settings>().Single().OgeToken);
        Assert.Equal(ReadToken().Key, token.Key);
        Assert.Equal(CheckTokenState.Ready, new RsaCheckTokenService(new CryptoHelper()).Check(token, Password));
      }
    }
    finally
    {
      File.Delete(file);
    }
  }

  [Fact]
  public void CodesAreReadAndEncodedInDigitsAndRussianCapitals()
  {
    // Pins expected readings: digits read as themselves, Russian capitals come after the digits,
    // and lower case reads like upper case ("б" gives 11). Encode's output for one input and
    // alphabet is pinned as a whole.
    Assert.Equal(new long[] { 7, 10, 11, 42 }, new[] { "7", "А", "б", "10" }.Select(x => x.DeCompress()));
    Assert.Equal("АИВДЖИ", "070123".Encode("АБВГДЕ"));
  }
}
