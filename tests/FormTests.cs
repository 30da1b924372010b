/*
 * Drives the PIE program and its Form1 and DisplayString windows from xUnit tests. Each in-process
 * test starts an STA thread that runs either the assembly entry point or Application.Run on a new
 * Form1. It polls Application.OpenForms until the wanted form is visible with a handle, and then
 * reads and clicks controls only through Invoke, so every control is touched on that UI thread. A
 * test ends by clicking Finish or calling ShutdownForm, and then checks that the UI thread exits
 * within ten seconds. The last test runs PIE.exe in its own mono process and clicks it with
 * xdotool.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

// The windows share one X display and one clipboard.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PIE.Tests
{
    public class FormTests
    {
        // Runs start on an STA thread of its own, which becomes the windows' UI thread.
        private static Thread StartUiThread(ThreadStart start)
        {
            // The thread is returned so a test can Join it and so prove that the message loop, and
            // with it the program, has ended.
            Thread ui = new Thread(start);
            // WinForms windows and the clipboard calls need a single-threaded apartment.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            return ui;
        }

        // Waits until the UI thread has shown a form of type T.
        private static T WaitForForm<T>() where T : Form
        {
            // 200 passes with a 50 ms sleep each give the form about ten seconds to appear before
            // the TimeoutException.
            for (int i = 0; i < 200; i++)
            {
                T form = null;
                // An InvalidOperationException while reading the collection from this thread
                // counts as not shown yet, and the loop tries again.
                try { form = Application.OpenForms.OfType<T>().FirstOrDefault(); }
                catch (InvalidOperationException) { }
                if (form != null && form.Visible && form.IsHandleCreated)
                {
                    // This empty round trip returns only once the UI thread pumps messages again,
                    // so work it queued before this point has run.
                    form.Invoke(new MethodInvoker(delegate { }));
                    return form;
                }
                Thread.Sleep(50);
            }
            throw new TimeoutException(typeof(T).Name + " was not shown");
        }

        private static TResult OnUi<TResult>(Control control, Func<TResult> read)
        {
            // Invoke runs the read on the control's UI thread and returns object, which is cast
            // back to the caller's type.
            return (TResult)control.Invoke(read);
        }

        private static void Click(Form form, string button)
        {
            // Find searches all children, and [0] throws if no control has that name; PerformClick
            // then runs on the UI thread.
            form.Invoke(new MethodInvoker(((Button)form.Controls.Find(button, true)[0]).PerformClick));
        }

        private static string TextOf(Form form, string control)
        {
            return OnUi(form, () => form.Controls.Find(control, true)[0].Text);
        }

        [Fact]
        public void Start_WritesEachValue_FillsTheBar_ShowsWhatTheRegistryHolds_AndEndsOnFinish()
        {
            // A fresh GUID per run keeps this test's key apart from any left over from earlier
            // runs.
            string key = @"Software\PIE.Tests\" + Guid.NewGuid().ToString("N");
            try
            {
                // "Channel=a=b" splits on its first '=' only, so its value is "a=b"; "Flag" has no
                // '=' and is written with a null value.
                Thread ui = StartUiThread(() => typeof(Form1).Assembly.EntryPoint.Invoke(null,
                    new object[] { new[] { key, "Version=1.2", "Channel=a=b", "Flag" } }));
                // The dialog appears only after the worker has written and read back every value,
                // so it is awaited before Form1.
                DisplayString dialog = WaitForForm<DisplayString>();
                Form1 form = WaitForForm<Form1>();
                ProgressBar bar = (ProgressBar)form.Controls.Find("pb_ProgressBar", true)[0];

                // Three name=value arguments give a Maximum of 3, and one increment per write
                // leaves the Value at 3.
                Assert.Equal(new[] { 3, 3 }, OnUi(form, () => new[] { bar.Maximum, bar.Value }));
                // Flag reads back as an empty string, so its line ends in a bare '='.
                Assert.Equal(String.Join(Environment.NewLine, "Version=1.2", "Channel=a=b", "Flag="), TextOf(dialog, "txtConfirmKey"));
                Click(dialog, "btExit");
                // Exit closes the dialog, after which ShutdownForm ends the loop, so Main returns
                // and the thread ends.
                Assert.True(ui.Join(10000));

                using (RegistryKey user = Registry.CurrentUser.OpenSubKey(key))
                {
                    Assert.Equal("1.2", user.GetValue("Version"));
                    Assert.Equal("a=b", user.GetValue("Channel"));
                    Assert.Equal("", user.GetValue("Flag"));
                }
            }
            finally
            {
                // Passing false skips the exception if the key was never created.
                Registry.CurrentUser.DeleteSubKeyTree(key, false);
            }
        }

        [Fact]
        public void Start_WithNoArgument_WritesTheUsageAndEnds()
        {
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            // The original writer is restored in finally so later output reaches the real console
            // even if Main throws.
            Console.SetOut(output);
            // With no arguments Main returns before it creates a form, so this call can run on the
            // test thread.
            try { typeof(Form1).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }); }
            finally { Console.SetOut(console); }
            Assert.StartsWith("Usage:", output.ToString());
        }

        [Fact]
        public void UpdateWindow_SetsTheLengthFromAWorker_IncrementsAndClampsOnTheUiThread_AndShutsDown()
        {
            // Running Form1 directly skips Main's Shown handler, so nothing is written to the
            // registry.
            Thread ui = StartUiThread(() => Application.Run(new Form1()));
            Form1 form = WaitForForm<Form1>();
            ProgressBar bar = (ProgressBar)form.Controls.Find("pb_ProgressBar", true)[0];

            Assert.True(form.IsInitialized());
            // This call comes from the test thread, so marshalling is required here.
            Assert.True(form.IsInvokeRequiredForLoadBar());
            form.SetLoadBarLength_Invoker(5);
            int[] seen = OnUi(form, () =>
            {
                int invokeRequired = form.IsInvokeRequiredForLoadBar() ? 1 : 0;
                // Worked trace: 3 gives 3, one more gives 4, and adding 10 stops at the Maximum of
                // 5.
                form.IncrementLoadingBar(3);
                int afterThree = bar.Value;
                form.IncrementLoadingBarByOne();
                int afterOne = bar.Value;
                form.IncrementLoadingBar(10);
                return new[] { invokeRequired, bar.Maximum, afterThree, afterOne, bar.Value };
            });
            // The leading 0 shows that no invoke is required once the calls run on the UI thread.
            Assert.Equal(new[] { 0, 5, 3, 4, 5 }, seen);

            form.Invoke(new MethodInvoker(form.ShutdownForm));
            Assert.True(ui.Join(10000));
        }

        [Fact]
        public void ConfirmationDialog_ShowsTheKeyReadOnlyWithItsIntro_CopiesIt_AndClosesOnFinish()
        {
            Thread ui = StartUiThread(() => Application.Run(new Form1()));
            Form1 form = WaitForForm<Form1>();
            form.SetString("KEY-1234");
            // BeginInvoke does not wait: the dialog stays open until Exit is clicked, and
            // EndInvoke below waits for ShowDisplayForm to return.
            IAsyncResult shown = form.BeginInvoke(new MethodInvoker(form.ShowDisplayForm));
            DisplayString dialog = WaitForForm<DisplayString>();
            TextBox key = (TextBox)dialog.Controls.Find("txtConfirmKey", true)[0];

            Assert.Same(form, dialog.Owner);
            Assert.Equal("KEY-1234", TextOf(dialog, "txtConfirmKey"));
            Assert.True(OnUi(dialog, () => key.ReadOnly));
            // The expected intro comes from the form's own resources, so the label must have been
            // set from them.
            string intro = new ComponentResourceManager(typeof(DisplayString)).GetString("lblTitle.Text");
            Assert.False(String.IsNullOrEmpty(intro));
            Assert.Equal(intro, TextOf(dialog, "lblTitle"));
            dialog.Invoke(new MethodInvoker(() => dialog.SetIntroText("Another intro")));
            Assert.Equal("Another intro", TextOf(dialog, "lblTitle"));

            Click(dialog, "btCopy");
            // The clipboard is read on the STA UI thread.
            Assert.Equal("KEY-1234", OnUi(dialog, Clipboard.GetText));

            Click(dialog, "btExit");
            form.EndInvoke(shown);
            Assert.False(OnUi(form, () => dialog.Visible));
            form.Invoke(new MethodInvoker(form.ShutdownForm));
            Assert.True(ui.Join(10000));
        }

        // The test host swallows an exception on another thread, so this runs the program
        // in a process of its own and clicks it through X, as a user would.
        [Fact]
        public void Start_WithNoValue_CopyOfTheEmptyKeyLeavesTheProgramRunning_UntilFinish()
        {
            // With a key and no value the program writes nothing and shows an empty key.
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PIE.exe");
            // The key comes without any name=value argument, and the executable path is quoted in
            // case it holds spaces.
            Process program = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" Software\\PIE.Tests") { UseShellExecute = false });
            try
            {
                // --sync waits for the dialog to exist, and moving it to the screen's corner puts
                // it in view before the clicks.
                XDoTool("search --sync --onlyvisible --name \"^Confirmation Key$\" windowmove %1 0 0");
                XDoTool("search --onlyvisible --name \"^Copy to Clipboard$\" mousemove --window %1 5 5 click 1");
                // Still running after one second means the copy of the empty key did not end the
                // process.
                Assert.False(program.WaitForExit(1000));

                XDoTool("search --onlyvisible --name \"^Finish$\" mousemove --window %1 5 5 click 1");
                Assert.True(program.WaitForExit(10000));
                Assert.Equal(0, program.ExitCode);
            }
            finally
            {
                // A process left over after a failed assertion is killed so it cannot hold the
                // shared display.
                if (!program.HasExited)
                    program.Kill();
            }
        }

        private static void XDoTool(string arguments)
        {
            Process xdotool = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false });
            // A run that exceeds ten seconds or exits with a nonzero code fails the test, with the
            // arguments in the message.
            Assert.True(xdotool.WaitForExit(10000), "xdotool " + arguments);
            Assert.Equal(0, xdotool.ExitCode);
        }
    }
}
