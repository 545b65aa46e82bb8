extern alias updater;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using updater::UpdateFW;
using updater::UpdateFW.Utils;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The updater's jobs against the bootloader stand-in (build/BootloaderStandIn.exe on /dev/ttyUSB41):
    /// the port dialog, then UpdateFirmwareTool run as Program.Main runs it.
    /// </summary>
    [Collection("ClientWindows")]
    public class UpdaterJobTests
    {
        const int USB = 41;
        /// <summary>
        /// The singleton the forms read and write: ChoosePort's result lands in its transport
        /// parameters, and RunForm replaces its bootloader.
        /// </summary>
        readonly SharedObjects global = SharedObjects.getInstance();

        [Fact]
        public void ChoosePort_ListsStandIn_StoresItForApplicationAndBootloader()
        {
            using (BootloaderStandIn dev = BootloaderStandIn.Start(USB, ""))
            {
                USBConfigForm form = ChoosePort(dev.Port, f => Assert.Contains(dev.Port, Find<ComboBox>(f, "cb_portName").Items.Cast<string>()));
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal(dev.Port, global.APPTraspPara.portName);
                Assert.Equal(dev.Port, global.bootloaderTraspPara.portName);
                Assert.Equal(115200, global.bootloaderTraspPara.baundRate);
            }
        }

        [Fact]
        public void ChoosePort_EmptyNameCancels()
        {
            Assert.Equal(DialogResult.Cancel, ChoosePort("", null).DialogResult);
        }

        [Fact]
        public void Update_WritesInactiveArea_SwitchesBootArea_Goes()
        {
            using (BootloaderStandIn dev = BootloaderStandIn.Start(USB, "--boot 1"))
            {
                // 20 frames of 256 bytes give 5120 bytes per application image, the size the boot
                // flag line below expects for area 2.
                UpdateFirmwareTool form = RunForm(dev.Port, BootloaderStandIn.MakeHyp(256, 20));
                // BeginInvoke, not Invoke, so the test thread does not wait on the click handler
                // and stays free to find and close the message box it shows.
                form.BeginInvoke((Action)(() => Find<Button>(form, "button_write").PerformClick()));
                Assert.Equal("Update successfully，Please restart the sensor!", CloseMessageBox());
                byte[] app2 = ((FirmwareFileStruct)Field(form, "firmwareFile")).app2Buff;
                Assert.Equal("bootloader: boot flag B2, area 2 holds 5120 bytes, crc32 " + FirmwareFileClass.crc32(0, app2, 0, app2.Length).ToString("X8"),
                    dev.WaitLine("boot flag"));
                Assert.Equal("bootloader: go, application in area 2", dev.WaitLine("go"));
                // The version label must read as three slash-separated two-digit fields and a
                // dotted three-part number.
                Assert.Matches(@"^\d\d/\d\d/\d\d/\d+\.\d+\.\d+$", Find<Label>(form, "lb_version").Text);
                Assert.Equal(100, Find<ProgressBar>(form, "progressBar1").Value);
                CloseForm(form);
            }
        }

        [Fact]
        public void WriteRefused_ShowsWriteError_KeepsBootArea_ClosingSendsGo()
        {
            using (BootloaderStandIn dev = BootloaderStandIn.Start(USB, "--refuse-writes"))
            {
                UpdateFirmwareTool form = RunForm(dev.Port, BootloaderStandIn.MakeHyp(256, 20));
                form.BeginInvoke((Action)(() => Find<Button>(form, "button_write").PerformClick()));
                Assert.Equal("Write error! Please try again!", CloseMessageBox());
                CloseForm(form);
                // Closing the form still sends go with area 1 unchanged; the boot flag check
                // searches all collected Lines, including any WaitLine already consumed.
                Assert.Equal("bootloader: go, application in area 1", dev.WaitLine("go"));
                Assert.DoesNotContain(dev.Lines, l => l.Contains("boot flag"));
            }
        }

        /// <summary>USBConfigForm as the user uses it: shown (lists the ports), port name typed, OK.</summary>
        internal static USBConfigForm ChoosePort(string port, Action<USBConfigForm> listed)
        {
            USBConfigForm form = new USBConfigForm();
            // The dialog is shown modeless on the test thread, so PerformClick runs synchronously
            // and its DialogResult can be read right after.
            form.Show();
            listed?.Invoke(form);
            Find<ComboBox>(form, "cb_portName").Text = port;
            Find<Button>(form, "btn_confirm").PerformClick();
            return form;
        }

        /// <summary>Program.Main after the port dialog, on its own UI thread; then the file as Select loads it.</summary>
        UpdateFirmwareTool RunForm(string port, string hyp)
        {
            ChoosePort(port, null);
            // The bootloader is rebuilt over the transport the dialog just configured, before the
            // form is created.
            global.bootloader = new UARTBootLoaderClass(global.transportObj);
            UpdateFirmwareTool form = null;
            ManualResetEvent shown = new ManualResetEvent(false);
            Thread ui = new Thread(() =>
            {
                form = new UpdateFirmwareTool();
                form.Shown += (s, e) => shown.Set();
                Application.Run(form);
            });
            // WinForms needs an STA thread; Application.Run gives the form a message loop that
            // serves the test thread's Invoke and BeginInvoke calls.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // Invoke needs the form's handle, which exists once Shown fires; the test fails after
            // 20 seconds without it.
            Assert.True(shown.WaitOne(20000));
            form.Invoke((Action)(() =>
            {
                FirmwareFileClass obj = (FirmwareFileClass)Field(form, "firmwareObj");
                Assert.True(obj.readFile(hyp));
                // firmwareFile is private, so the struct the reader produced is stored by
                // reflection; button_write is enabled the same way.
                typeof(UpdateFirmwareTool).GetField("firmwareFile", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, obj.getFirmwareFile());
                Find<TextBox>(form, "textBox_inputFile").Text = hyp;
                Find<Button>(form, "button_write").Enabled = true;
            }));
            // The UI thread is kept in Tag so CloseForm can join it once closing the form ends
            // Application.Run.
            form.Tag = ui;
            return form;
        }

        /// <summary>Waits for the buttons to come back, then closes the window as its close box does.</summary>
        static void CloseForm(UpdateFirmwareTool form)
        {
            // Polls up to 100 times at 100 ms, about 10 seconds, for button_write to be enabled
            // again, then asserts it is.
            for (int i = 0; i < 100 && !(bool)form.Invoke((Func<bool>)(() => Find<Button>(form, "button_write").Enabled)); i++)
                Thread.Sleep(100);
            Assert.True((bool)form.Invoke((Func<bool>)(() => Find<Button>(form, "button_write").Enabled)));
            form.Invoke((Action)form.Close);
            Assert.True(((Thread)form.Tag).Join(20000));
        }

        /// <summary>Waits for a message box, returns its text and presses its button.</summary>
        static string CloseMessageBox()
        {
            // Up to 600 polls of 100 ms, about a minute; null is returned if no box appears.
            for (int i = 0; i < 600; i++)
            {
                Thread.Sleep(100);
                Form box;
                try
                {
                    // OpenForms can change while the test thread enumerates it; the
                    // InvalidOperationException that raises just moves on to the next poll.
                    box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                }
                catch (InvalidOperationException)
                {
                    continue;
                }
                if (box == null)
                    continue;
                // The text comes from the private msgbox_text field of the box's own form type.
                string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                // Close is posted to the box's thread, so the text is returned without waiting for
                // the box to go.
                box.BeginInvoke((Action)box.Close);
                return text;
            }
            return null;
        }

        static T Find<T>(Control form, string name) where T : Control
        {
            // Searches nested controls too; a missing name throws because element 0 of an empty
            // array is read.
            return (T)form.Controls.Find(name, true)[0];
        }

        static object Field(object o, string name)
        {
            // Reads private instance fields only; a missing name gives a null FieldInfo and the
            // call throws.
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }
    }

    /// <summary>
    /// Runs build/BootloaderStandIn.exe on /dev/ttyUSB&lt;N&gt; and collects its log lines. The test process
    /// must have build/libptyshim.so in LD_PRELOAD for SerialPort to open the stand-in's pty.
    /// </summary>
    sealed class BootloaderStandIn : IDisposable
    {
        public readonly string Port;
        /// <summary>
        /// Keeps every log line for searches after the fact, while pending is consumed by WaitLine.
        /// </summary>
        public readonly ConcurrentQueue<string> Lines = new ConcurrentQueue<string>();
        readonly BlockingCollection<string> pending = new BlockingCollection<string>();
        readonly Process proc;

        BootloaderStandIn(int usb, string options)
        {
            // Checks this process's memory map for the shim, failing at once with the setup hint.
            Assert.True(File.ReadAllText("/proc/self/maps").Contains("libptyshim.so"),
                "run the tests with LD_PRELOAD=<repo>/build/libptyshim.so (see README)");
            Port = "/dev/ttyUSB" + usb;
            proc = Exe("--port " + usb + " " + options);
            // A null Data marks the end of the output stream and is dropped.
            proc.OutputDataReceived += (s, e) => { if (e.Data != null) { Lines.Enqueue(e.Data); pending.Add(e.Data); } };
            proc.BeginOutputReadLine();
            Assert.StartsWith("serving " + Port, WaitLine("serving"));
        }

        public static BootloaderStandIn Start(int usb, string options)
        {
            return new BootloaderStandIn(usb, options);
        }

        /// <summary>A .hyp file from the stand-in's maker, in a temporary folder.</summary>
        public static string MakeHyp(int frameSize, int frameCount)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".hyp");
            Process p = Exe("--make-hyp " + path + " " + frameSize + " " + frameCount);
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
            return path;
        }

        /// <summary>The next log line containing text (earlier lines are skipped).</summary>
        public string WaitLine(string text)
        {
            string line;
            // Each wait allows 20 seconds per line; lines not containing the text are dropped, and
            // null is returned after 20 seconds of silence.
            while (pending.TryTake(out line, 20000))
                if (line.Contains(text))
                    return line;
            return null;
        }

        public void Dispose()
        {
            proc.Kill();
            proc.WaitForExit();
            // Deletes the /dev/ttyUSB path after the process has exited.
            File.Delete(Port);
        }

        static Process Exe(string args)
        {
            string exe = null;
            // Walks up from the test's base directory to the first folder holding
            // build/BootloaderStandIn.exe, then runs it under mono with standard output
            // redirected.
            for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); exe == null && d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "build", "BootloaderStandIn.exe")))
                    exe = Path.Combine(d.FullName, "build", "BootloaderStandIn.exe");
            ProcessStartInfo si = new ProcessStartInfo("mono", "\"" + exe + "\" " + args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            return Process.Start(si);
        }
    }
}
