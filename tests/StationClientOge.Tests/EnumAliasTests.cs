namespace StationClientOge.Tests;

using System;
using System.ServiceModel;
using Evvetia.DataTransfer.HttpBindings;
using RegionService.Infrastructure.Enums;
using Xunit;

public class EnumAliasTests
{
  [ServiceContract]
  public interface IPing
  {
    [OperationContract]
    void Ping();
  }

  [Fact]
  public void StaticBindingOfTheRegionalConnectorsTakesPlainHttp()
  {
    // RegionConnector, TransferFileServiceConnector and RegionCheckConnectionConnector set Static;
    // the regional address is normalised to http://, which only the basic binding accepts.
    using var bindings = new HttpBindings(HttpBindingType.Static);
    Assert.NotNull(bindings.CreateChannel<IPing>("http://localhost:1/RegionService.svc", false, null, null));
  }

  [Fact]
  public void DynamicBindingOfTheFederalConnectorsIsTheSecuredOne()
  {
    // The federal connectors set Dynamic and pass credentials, which only the secured binding
    // applies; it refuses a plain http address.
    using var bindings = new HttpBindings(HttpBindingType.Dynamic);
    Assert.ThrowsAny<ArgumentException>(() => bindings.CreateChannel<IPing>("http://localhost:1/KeyService.svc", false, null, null));
    Assert.NotNull(bindings.CreateChannel<IPing>("https://localhost:1/KeyService.svc", false, null, null));
  }

  [Fact]
  public void StoppedAndPausedUploadsAreTheStopThatEndsATransfer()
  {
    // BlankUploadPresenter sets Stopped; the buttons offer resume for it, the grid draws it as
    // Pause, and TerminateStatus counts it as a stop.
    Assert.Equal(FileTransferStatus.Pause, FileTransferStatus.Stopped);
    Assert.True(FileTransferStatus.Stopped.TerminateStatus());
  }
}
