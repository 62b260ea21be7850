/*
 * Unit tests for status extension methods: collapsing child statuses into one group state, and
 * deciding which statuses end a transfer.
 */
namespace StationClientOge.Tests;

using RegionService.Infrastructure.Enums;
using Xunit;

public class TransferStatusTests
{
  [Fact]
  public void GroupStateIsTheCommonStatusOnlyWhenAllChildrenAgree()
  {
    Assert.Equal(FileTransferStatus.Stop, new[] { FileTransferStatus.Stop, FileTransferStatus.Stop }.GroupState());
    // Disagreeing children give Empty, not either member.
    Assert.Equal(FileTransferStatus.Empty, new[] { FileTransferStatus.Stop, FileTransferStatus.Wait }.GroupState());
    Assert.Equal(FileSystemStatus.Empty, new FileSystemStatus[0].GroupState());
  }

  [Fact]
  public void OnlyStopAndRefusalTerminateATransfer()
  {
    Assert.True(FileTransferStatus.RefuseRegion.TerminateStatus());
    // A combined flag value that includes Stop still does not count as terminal.
    Assert.False((FileTransferStatus.Stop | FileTransferStatus.Wait).TerminateStatus());
  }
}
