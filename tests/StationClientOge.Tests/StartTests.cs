namespace StationClientOge.Tests;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Evvetia.Common.Services;
using StationClient.Core.DatabaseEntities;
using StationClient.Core.MVP.Interfaces;
using StationClientOge.View;
using Xunit;

public class StartTests
{
  /// <summary>Button name and the event it must raise.</summary>
  private static readonly (string Button, string Page)[] Pages =
  {
    ("btnSettings", nameof(IMainControl.SettingsPage)),
    ("btnKeys", nameof(IMainControl.KeyDownloadPage)),
    ("btnBlankUpload", nameof(IMainControl.BlankUploadPage)),
    ("btnActsUpload", nameof(IMainControl.ActsUploadPage)),
    ("btnTransferFiles", nameof(IMainControl.TransferFilesPage)),
    ("btnDownloadEm", nameof(IMainControl.DownloadEMPage)),
    ("btnFullPackages", nameof(IMainControl.DownloadFullPacks)),
    ("btnPrintDbo2", nameof(IMainControl.PrintDBO2Page)),
  };

  private static List<string> Listen(IMainControl control)
  {
    var raised = new List<string>();
    control.SettingsPage += () => raised.Add(nameof(IMainControl.SettingsPage));
    control.KeyDownloadPage += () => raised.Add(nameof(IMainControl.KeyDownloadPage));
    control.BlankUploadPage += () => raised.Add(nameof(IMainControl.BlankUploadPage));
    control.ActsUploadPage += () => raised.Add(nameof(IMainControl.ActsUploadPage));
    control.TransferFilesPage += () => raised.Add(nameof(IMainControl.TransferFilesPage));
    control.DownloadEMPage += () => raised.Add(nameof(IMainControl.DownloadEMPage));
    control.DownloadFullPacks += () => raised.Add(nameof(IMainControl.DownloadFullPacks));
    control.PrintDBO2Page += () => raised.Add(nameof(IMainControl.PrintDBO2Page));
    return raised;
  }

  private static Button Find(Control control, string name) => (Button)control.Controls.Find(name, true).Single();

  [Fact]
  public void EachButtonRaisesItsPageEvent()
  {
    var datasource = new StationStore { Station = new StationInfo { RegionCode = 50, StationCode = 1234 } };
    using var control = new MainControl(datasource);
    var raised = Listen(control);
    Assert.Same(control, control.Control);

    foreach (var (button, page) in Pages)
    {
      raised.Clear();
      Find(control, button).PerformClick();
      Assert.Equal(new[] { page }, raised);
    }
  }

  [Fact]
  public void WithoutAStationOnlySettingsOpensUntilTheButtonsAreUpdated()
  {
    var datasource = new StationStore { Station = new StationInfo { RegionCode = 50 } };
    using var control = new MainControl(datasource);
    var raised = Listen(control);

    foreach (var (button, _) in Pages)
      Find(control, button).PerformClick();
    Assert.Equal(new[] { nameof(IMainControl.SettingsPage) }, raised);

    // Settings saved a station code: back on the main page the other pages open.
    datasource.Station.StationCode = 1234;
    control.UpdateButtoms();
    raised.Clear();
    foreach (var (button, _) in Pages)
      Find(control, button).PerformClick();
    Assert.Equal(Pages.Select(p => p.Page), raised);
  }

  [Fact]
  public void WithTheProgramsResourceManagerInPlaceTheCoresImagesStillLoad()
  {
    // As Program.cs does at registration: the program's table first, the core's for names it lacks.
    var program = StationClientOge.Properties.Resources.ResourceManager;
    Assert.Null(program.GetObject("ball_green"));
    StationClient.Core.Properties.Resources.ResourceManager = program;
    try
    {
      Assert.NotNull(StationClient.Core.Properties.Resources.ball_green);
      Assert.NotNull(StationClient.Core.Properties.Resources.ApplicationIco);
    }
    finally
    {
      StationClient.Core.Properties.Resources.ResourceManager = null;
    }
  }

  /// <summary>Holds one station record, as the store holds the station's settings.</summary>
  private class StationStore : IDatasourceService
  {
    public StationInfo Station { get; set; }

    public T Get<T>() where T : DatasourceEnity => Station as T;
    public IList<T> GetAll<T>() where T : DatasourceEnity => throw new NotSupportedException();
    public IList<T> GetAll<T>(Predicate<T> match) where T : DatasourceEnity => throw new NotSupportedException();
    public T Get<T>(Predicate<T> match) where T : DatasourceEnity => throw new NotSupportedException();
    public void Save<T>(T item) where T : DatasourceEnity => throw new NotSupportedException();
    public void SaveCollection<T>(IEnumerable<T> item) where T : DatasourceEnity => throw new NotSupportedException();
    public void SaveSingle<T>(T item) where T : DatasourceEnity => throw new NotSupportedException();
    public void Remove<T>(Predicate<T> match) where T : DatasourceEnity => throw new NotSupportedException();
    public void Delete<T>(T item) where T : DatasourceEnity => throw new NotSupportedException();
    public void SaveJournal(ILoggerLournal item) => throw new NotSupportedException();
    public void Backup(string path, Action<string> onComplete) => throw new NotSupportedException();
    public void Flush() => throw new NotSupportedException();
  }
}
