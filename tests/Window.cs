using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// MainForm as Main starts it, on a copy of the stand-in server folder (stubs/server). Handlers are
/// called as their buttons call them, and the dialogs they open are answered in turn.
/// </summary>
internal sealed class Window : IDisposable
{
    public static readonly string Root = FindRoot(AppDomain.CurrentDomain.BaseDirectory);

    private static readonly Control UiThread = StartUiThread();

    public readonly string ServerDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public readonly AppStorage Storage;

    public readonly MainForm Form;

    /// <summary>The title of every dialog that was shown, in order.</summary>
    public readonly List<string> Dialogs = new List<string>();

    private readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();

    private readonly HashSet<Form> answered = new HashSet<Form>();

    private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };

    public Window()
    {
        Directory.CreateDirectory(this.ServerDirectory);
        foreach (string file in Directory.GetFiles(Path.Combine(Root, "stubs", "server")))
        {
            File.Copy(file, Path.Combine(this.ServerDirectory, Path.GetFileName(file)));
        }
        this.Storage = new AppStorage(this.ServerDirectory);
        this.Form = new MainForm(this.Storage);
        this.Form.Show();
        this.timer.Tick += this.OnTick;
        this.timer.Start();
    }

    /// <summary>Runs a test on the window's thread.</summary>
    public static void Run(Action<Window> test)
    {
        OnUiThread(() =>
        {
            using (Window window = new Window())
            {
                test(window);
            }
        });
    }

    /// <summary>
    /// Runs an action on the one thread that all windows share, which pumps messages for the
    /// whole run as the program's own thread does.
    /// </summary>
    public static void OnUiThread(Action action)
    {
        Exception failure = null;
        UiThread.Invoke((MethodInvoker)(() =>
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                failure = e;
            }
        }));
        if (failure != null)
        {
            ExceptionDispatchInfo.Capture(failure).Throw();
        }
    }

    public static Action<Form> Type(string text)
    {
        return dialog =>
        {
            dialog.Controls.OfType<TextBox>().Single().Text = text;
            dialog.DialogResult = DialogResult.OK;
        };
    }

    public static Action<Form> Press(DialogResult result)
    {
        return dialog => dialog.DialogResult = result;
    }

    /// <summary>Picks a file in the open or save dialog.</summary>
    public static Action<Form> Pick(string path)
    {
        return dialog =>
        {
            dialog.Controls.OfType<ComboBox>().First(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            dialog.Controls.OfType<Button>().First(button => button.Text == "Save" || button.Text == "Open").PerformClick();
        };
    }

    /// <summary>Calls a button's handler; dialogs it opens get the answers, in order.</summary>
    public void Click(string handler, params Action<Form>[] dialogAnswers)
    {
        foreach (Action<Form> answer in dialogAnswers)
        {
            this.answers.Enqueue(answer);
        }
        typeof(MainForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this.Form, new object[] { null, EventArgs.Empty });
        Assert.Empty(this.answers);
    }

    public T Get<T>(string field)
    {
        return (T)typeof(MainForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this.Form);
    }

    /// <summary>Each row of a list view as its columns joined by spaces, but the name column.</summary>
    public string[] Rows(string listView)
    {
        return this.Get<ListView>(listView).Items.Cast<ListViewItem>().Select(item => item.Text + " " + item.SubItems[1].Text).ToArray();
    }

    /// <summary>Selects rows as a user would, with the list's tab shown.</summary>
    public void Select(string listView, params int[] rows)
    {
        Control page = this.Get<ListView>(listView);
        while (!(page is TabPage))
        {
            page = page.Parent;
        }
        this.Get<TabControl>("mainTabControl").SelectedTab = (TabPage)page;
        foreach (int row in rows)
        {
            this.Get<ListView>(listView).Items[row].Selected = true;
        }
    }

    public void Until(Func<bool> condition)
    {
        DateTime end = DateTime.Now.AddSeconds(15);
        while (!condition() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(50);
        }
        Assert.True(condition());
    }

    public void Dispose()
    {
        this.timer.Stop();
        this.Form.Close();
        this.Form.Dispose();
        Directory.Delete(this.ServerDirectory, true);
    }

    private void OnTick(object sender, EventArgs e)
    {
        foreach (Form dialog in Application.OpenForms.Cast<Form>().ToArray())
        {
            if (dialog != this.Form && dialog.Modal && this.answered.Add(dialog))
            {
                this.Dialogs.Add(dialog.Text);
                // A dialog that the test did not expect is closed, so the test fails instead of waiting.
                (this.answers.Count > 0 ? this.answers.Dequeue() : Press(DialogResult.Cancel))(dialog);
            }
        }
    }

    private static Control StartUiThread()
    {
        Control control = new Control();
        ManualResetEvent ready = new ManualResetEvent(false);
        Thread thread = new Thread(() =>
        {
            control.CreateControl();
            ready.Set();
            Application.Run();
        });
        thread.IsBackground = true;
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        ready.WaitOne();
        return control;
    }

    private static string FindRoot(string directory)
    {
        return Directory.Exists(Path.Combine(directory, "stubs")) ? directory : FindRoot(Path.GetDirectoryName(directory.TrimEnd(Path.DirectorySeparatorChar)));
    }
}
