namespace StationClientOge.View;

using System;
using System.Windows.Forms;
using Evvetia.Common.MVP.Views;
using Evvetia.Common.Services;
using StationClient.Core.DatabaseEntities;
using StationClient.Core.MVP.Interfaces;

/// <summary>
/// Главная страница: a button for each of the eight pages; a click raises that page's event.
/// </summary>
public partial class MainControl : BaseUserControl, IMainControl
{
  private readonly IDatasourceService _datasource;

  public event Action BlankUploadPage;

  public event Action KeyDownloadPage;

  public event Action SettingsPage;

  public event Action ActsUploadPage;

  public event Action DownloadEMPage;

  public event Action PrintDBO2Page;

  public event Action TransferFilesPage;

  public event Action DownloadFullPacks;

  public MainControl(IDatasourceService datasource)
  {
    _datasource = datasource;
    InitializeComponent();
    UpdateButtoms();
  }

  /// <summary>
  /// Settings is always open. The other pages work for a known station, so their buttons are
  /// enabled only when the stored station has a region and a station code, the same test by which
  /// MainForm opens Settings first.
  /// </summary>
  public void UpdateButtoms()
  {
    var station = _datasource.Get<StationInfo>();
    var stationIsSet = station != null && station.RegionCode != 0 && station.StationCode != 0;
    foreach (var button in new[] { btnKeys, btnBlankUpload, btnActsUpload, btnTransferFiles, btnDownloadEm, btnFullPackages, btnPrintDbo2 })
    {
      button.Enabled = stationIsSet;
    }
  }

  private void btnSettings_Click(object sender, EventArgs e) => SettingsPage?.Invoke();

  private void btnKeys_Click(object sender, EventArgs e) => KeyDownloadPage?.Invoke();

  private void btnBlankUpload_Click(object sender, EventArgs e) => BlankUploadPage?.Invoke();

  private void btnActsUpload_Click(object sender, EventArgs e) => ActsUploadPage?.Invoke();

  private void btnTransferFiles_Click(object sender, EventArgs e) => TransferFilesPage?.Invoke();

  private void btnDownloadEm_Click(object sender, EventArgs e) => DownloadEMPage?.Invoke();

  private void btnFullPackages_Click(object sender, EventArgs e) => DownloadFullPacks?.Invoke();

  private void btnPrintDbo2_Click(object sender, EventArgs e) => PrintDBO2Page?.Invoke();
}
