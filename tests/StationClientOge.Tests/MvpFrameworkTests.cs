/*
 * Checks the MVP building blocks under WinForms. A probe view and presenter defined here are found
 * by McvPresenters' assembly scan and wired in a fresh Autofac container. It also checks that Back
 * raises OnBack, that DialogWindow and FormViewer run modal windows answered by a timer or a Shown
 * handler, and that the program's resources load. Modal windows block the test thread, so every
 * click is scheduled before the window is shown and runs from inside its loop.
 */
namespace StationClientOge.Tests;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Autofac;
using Evvetia.Common.Dialog;
using Evvetia.Common.Helper;
using Evvetia.Common.MVP;
using Evvetia.Common.MVP.Interfaces;
using Evvetia.Common.MVP.Presenters;
using Evvetia.Common.MVP.Views;
using Evvetia.Common.Services;
using StationClient.Core.CheckConnectors.MVP.Interfaces;
using StationClient.Core.CheckConnectors.MVP.Views;
using StationClient.Core.MVP.Presenters;
using StationClient.Core.Properties;
using Xunit;

public interface IProbeView : IView
{
  /// <summary>
  /// Counts the calls to Show, so the test sees DisplayStep reach the view.
  /// </summary>
  int Shown { get; }

  void Show(string text);
}

public class ProbeView : BaseUserControl, IProbeView
{
  public int Shown { get; private set; }

  public void Show(string text)
  {
    Shown++;
    Text = text;
  }

  /// <summary>
  /// Exposes the protected Back so a test can raise OnBack.
  /// </summary>
  public void GoBack() => Back();
}

public class ProbePresenter : BasePresenter<IProbeView>
{
  public ProbePresenter(IProbeView view, IDatasourceService datasource) : base(view, datasource)
  {
  }

  /// <summary>
  /// Calls the base first, then shows "page"; the test reads that text through ViewControl.
  /// </summary>
  public override void DisplayStep()
  {
    base.DisplayStep();
    View.Show("page");
  }
}

// One class, so the window tests never run at the same time.
public class MvpFrameworkTests
{
  /// <summary>Clicks the named button once the modal loop runs.</summary>
  private static void ClickLater(Func<Control> root, string name)
  {
    // Polls every 50 ms. Root is a lambda, so the control may appear only later.
    var timer = new Timer { Interval = 50 };
    timer.Tick += (s, e) =>
    {
      var button = root()?.Controls.Find(name, true).OfType<Button>().FirstOrDefault();
      // The button exists before its window is shown, so the click waits until it is visible.
      if (button == null || !button.Visible)
        return;
      // Stopped before clicking, so it clicks once even if the click opens another loop.
      timer.Stop();
      timer.Dispose();
      button.PerformClick();
    };
    timer.Start();
  }

  [Fact]
  public void PresentersAndViewsFoundByTheScanAreWiredAndDisplayStepReachesTheView()
  {
    var assembly = typeof(ProbePresenter).Assembly;
    var builder = new ContainerBuilder();
    // As Registrations does: each view as its IView interface, each presenter as itself.
    foreach (var control in McvPresenters.Controls(assembly))
      builder.RegisterType(control.Key).As(control.Value).SingleInstance();
    foreach (var presenter in McvPresenters.Presenters(assembly))
      builder.RegisterType(presenter).SingleInstance();
    // The presenter's constructor needs a datasource; this probe answers with empty data.
    builder.RegisterInstance(new DatasourceProbe()).As<IDatasourceService>();
    using var container = builder.Build();

    var probe = container.Resolve<ProbePresenter>();
    Assert.IsType<ProbeView>(probe.View);
    Assert.Same(probe.View, probe.ViewControl);
    // Resolving wires the view but never shows it; only DisplayStep does.
    Assert.Equal(0, probe.View.Shown);
    probe.DisplayStep();
    Assert.Equal(1, probe.View.Shown);
    Assert.Equal("page", probe.ViewControl.Text);
  }

  [Fact]
  public void TheScanSkipsWindowsThatAreNewForEachUse()
  {
    var assembly = typeof(McvPresenters).Assembly;
    var presenters = McvPresenters.Presenters(assembly);
    Assert.DoesNotContain(typeof(ErrorWindowPresenter), presenters);
    Assert.DoesNotContain(typeof(ErrorWindowView), McvPresenters.Controls(assembly).Keys);
    // A view that is wired keeps its interface in the map.
    Assert.Equal(typeof(IReserveModeRequestView), McvPresenters.Controls(assembly)[typeof(ReserveModeRequestView)]);
  }

  [Fact]
  public void BackRaisesOnBackSoThePageCanReturn()
  {
    var view = new ProbeView();
    var parent = new Panel();
    parent.Controls.Add(view);
    // MainForm takes the page off its container on OnBack.
    view.OnBack += () => parent.Controls.Remove(view);
    view.GoBack();
    Assert.Empty(parent.Controls);
  }

  [Fact]
  public void DialogWindowReturnsTheButtonPressed()
  {
    using (var dialog = new DialogWindow())
    {
      ClickCaption(dialog, "Отмена");
      Assert.Equal(CustomDialogResult.Cancel, dialog.ShowDlg(null, "Удалить?", CustomDialogResult.OkCancel));
    }
    using (var dialog = new DialogWindow())
    {
      ClickCaption(dialog, "ОК");
      Assert.Equal(CustomDialogResult.Ok, dialog.ShowDlg(null, "Удалить?", CustomDialogResult.OkCancel));
    }
  }

  [Fact]
  public void DialogWindowRunsItsActionAndClosesOnItsTimerOrWhenClosedBeforeShown()
  {
    var ran = false;
    using (var dialog = new DialogWindow())
    {
      dialog.DoAction(() => ran = true);
      // The 100 ms limit closes the dialog after its action ran, and no button was pressed, so the
      // result is None.
      Assert.Equal(CustomDialogResult.None, dialog.ShowDlg(null, "Загрузка данных ...", CustomDialogResult.More, TimeSpan.FromMilliseconds(100)));
    }
    Assert.True(ran);

    var closed = new DialogWindow();
    closed.Close();
    // A dialog closed before ShowDlg returns None at once instead of blocking.
    Assert.Equal(CustomDialogResult.None, closed.ShowDlg(null, "Запрос данных с портала", CustomDialogResult.Cancel));
  }

  [Fact]
  public void FormViewerShowsAViewModallyAndLeavesItUsableForTheNextTime()
  {
    var view = new ReserveModeRequestView();
    bool? reserve = null;
    view.OnReserveModeSelected += x => reserve = x;
    view.SetCurrentState("https://main", "https://reserve");

    ClickLater(() => view, "btnSwitchToReserve");
    FormViewer.ShowModal(null, view, "Соединение с федеральным порталом отсутствует");
    Assert.True(reserve);
    // After the modal close, the view is taken off the form but not disposed, so the same instance
    // can be shown again.
    Assert.False(view.IsDisposed);
    Assert.Null(view.Parent);

    ClickLater(() => view, "btnWait");
    FormViewer.ShowModal(null, view, "Соединение с федеральным порталом отсутствует", Resources.Error, null, new Size(600, 200));
    Assert.False(reserve);
  }

  [Fact]
  public void ResourcesLoadUnderMono()
  {
    Assert.Equal(new Size(16, 16), Resources.info.Size);
    Assert.NotNull(Resources.ApplicationIco);
    // The first four bytes of the embedded file are checked against the PDF header.
    Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(Resources.AdditionalBlankTestChina, 0, 4));

    var assembly = typeof(Resources).Assembly;
    var detail = new ResourceManager("StationClient.Core.MVP.Views.BlankUpload.BlankUploadDetail", assembly);
    // The image stream is read from a form's resource file by key, the way the designer code reads
    // it.
    var images = new ImageList { ImageStream = (ImageListStreamer)detail.GetObject("SmalimageList1.ImageStream") };
    Assert.Equal(8, images.Images.Count);
    var mainForm = new ResourceManager("StationClient.Core.MainForm", assembly);
    Assert.IsType<Icon>(mainForm.GetObject("$this.Icon"));
    var page = new ResourceManager("StationClient.Core.MVP.Views.BlankUpload.BlankUploadView", assembly);
    Assert.StartsWith("В день экзамена", page.GetString("_lblNotAuthorized2.Text"));
  }

  /// <summary>Clicks the button with the given caption once the dialog is up.</summary>
  private static void ClickCaption(Form dialog, string caption)
  {
    // Posted from Shown, so the click runs once ShowDlg's loop has started and can end it.
    dialog.Shown += (s, e) => dialog.BeginInvoke(new Action(() =>
      PageFixture.All(dialog).OfType<Button>().First(x => x.Text == caption).PerformClick()));
  }

  /// <summary>
  /// Every read returns an empty list or null, and every write does nothing.
  /// </summary>
  private class DatasourceProbe : IDatasourceService
  {
    public System.Collections.Generic.IList<T> GetAll<T>() where T : DatasourceEnity => new System.Collections.Generic.List<T>();
    public System.Collections.Generic.IList<T> GetAll<T>(Predicate<T> match) where T : DatasourceEnity => new System.Collections.Generic.List<T>();
    public T Get<T>() where T : DatasourceEnity => null;
    public T Get<T>(Predicate<T> match) where T : DatasourceEnity => null;
    public void Save<T>(T item) where T : DatasourceEnity { }
    public void SaveCollection<T>(System.Collections.Generic.IEnumerable<T> item) where T : DatasourceEnity { }
    public void SaveSingle<T>(T item) where T : DatasourceEnity { }
    public void Remove<T>(Predicate<T> match) where T : DatasourceEnity { }
    public void Delete<T>(T item) where T : DatasourceEnity { }
    public void SaveJournal(ILoggerLournal item) { }
    public void Backup(string path, Action<string> onComplete) { }
    public void Flush() { }
  }
}
