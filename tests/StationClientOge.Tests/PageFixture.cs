// The page tests open windows on their own threads against stand-ins on loopback: one class at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace StationClientOge.Tests;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Evvetia.Common.MVP;

/// <summary>
/// A page as the program shows it, in a window on a UI thread of its own, and what its tests do
/// there: run on that thread, wait for a state, find controls, choose files, answer messages.
/// </summary>
public abstract class PageFixture
{
  /// <summary>
  /// Mono's WindowsFormsSynchronizationContext posts every continuation (the rest of an awaiting
  /// click handler) to one control, made on the first thread of the process that made a control
  /// (often a test thread that no longer runs messages); while the page runs, its thread takes it.
  /// </summary>
  private static readonly FieldInfo PostTarget = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic);
  private object _postTarget;

  public Form Host { get; private set; }

  /// <summary>Messages of the page's message windows a fixture noted, in the order they opened.</summary>
  public ConcurrentQueue<string> Messages { get; } = new ConcurrentQueue<string>();

  /// <summary>
  /// Shows the view view makes in Host on a new UI thread, then runs start there (the page's
  /// first DisplayStep) and returns.
  /// </summary>
  protected void StartPage(string title, System.Drawing.Size size, Func<Control> view, Action start)
  {
    var ready = new ManualResetEventSlim();
    var ui = new Thread(() =>
    {
      Host = new Form { Size = size, Text = title };
      var control = view();
      control.Dock = DockStyle.Fill;
      Host.Controls.Add(control);
      Host.Show();
      _postTarget = PostTarget?.GetValue(null);
      PostTarget?.SetValue(null, Host);
      start();
      ready.Set();
      Application.Run(Host);
    });
    ui.SetApartmentState(ApartmentState.STA);
    ui.IsBackground = true;
    ui.Start();
    ready.Wait();
  }

  /// <summary>Gives Mono's posting control back and closes the page's window.</summary>
  protected void StopPage()
  {
    PostTarget?.SetValue(null, _postTarget);
    Ui(() => Host.Close());
  }

  /// <summary>Runs action on the UI thread and returns its result.</summary>
  public T Ui<T>(Func<T> action) => (T)Host.Invoke(action);

  public void Ui(Action action) => Host.Invoke(action);

  /// <summary>Starts action on the UI thread without waiting, for a click that opens a modal window.</summary>
  public void UiLater(Action action) => Host.BeginInvoke(action);

  /// <summary>Waits until found gives something other than null (checked on the UI thread).</summary>
  public T WaitFor<T>(Func<T> found, int seconds = 60, string what = null) where T : class
  {
    var until = DateTime.Now.AddSeconds(seconds);
    while (DateTime.Now < until)
    {
      var result = Ui(found);
      if (result != null)
        return result;
      Thread.Sleep(50);
    }
    var open = Ui(() => string.Join("; ", Windows().Select(f => f.Text + (f is DialogWindow d ? ": " + d.Message : "") + " [" + string.Join(",", All(f).Select(c => c.GetType().Name + ":" + c.Text)) + "]")));
    throw new TimeoutException("Не дождались: " + (what ?? typeof(T).Name) + ". Открыты окна: " + open + ". Сообщения: " + string.Join("; ", Messages));
  }

  public void WaitUntil(Func<bool> condition, int seconds = 60, string what = null)
  {
    WaitFor(() => condition() ? "" : null, seconds, what);
  }

  /// <summary>The open windows of the calling thread (other tests' windows run on theirs).</summary>
  public static List<Form> Windows() => Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired && f.Visible).ToList();

  public static IEnumerable<Control> All(Control root)
  {
    foreach (Control control in root.Controls)
    {
      yield return control;
      foreach (var child in All(control))
        yield return child;
    }
  }

  public static T Find<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true).Single();

  /// <summary>
  /// Chooses files in the open file dialog when it opens, as a user types their names and presses
  /// Open.
  /// </summary>
  public void ChooseFiles(params string[] files)
  {
    var dialog = WaitFor(() => Windows().FirstOrDefault(f => f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm"), what: "диалог выбора файлов");
    Ui(() =>
    {
      var name = All(dialog).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
      name.Text = string.Join(" ", files.Select(f => "\"" + f + "\""));
      All(dialog).OfType<Button>().First(b => b.Text == "Open").PerformClick();
    });
  }

  /// <summary>Clicks the button with this caption in the message window when it opens.</summary>
  public string Answer(string caption)
  {
    var window = WaitFor(() => Windows().OfType<DialogWindow>().FirstOrDefault(d => All(d).OfType<Button>().Any(b => b.Text == caption)), what: caption);
    return Ui(() =>
    {
      var message = window.Message;
      All(window).OfType<Button>().First(b => b.Text == caption).PerformClick();
      return message;
    });
  }
}
