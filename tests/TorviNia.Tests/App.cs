using System;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using XFE.Infrastructure;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces.Services;

namespace TorviNia.Tests
{
    /// <summary>Before anything of the program is loaded: its assemblies and plug-ins are those of out/.</summary>
    internal static class LoadFromOut
    {
        public static readonly string Out = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "out"));

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Run()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                foreach (string folder in new[] { "", "Controllers", "Services", "Instruments", "Tests", "DataQCTests" })
                {
                    string name = new AssemblyName(e.Name).Name;
                    foreach (string file in new[] { Path.Combine(Out, folder, name + ".dll"), Path.Combine(Out, folder, name + ".exe") })
                        if (File.Exists(file))
                            return Assembly.LoadFrom(file);
                }
                return null;
            };
        }
    }

    /// <summary>
    /// The engineering program as its Program.Main starts it (ModuleHandler, the plug-in folders of out/, the main window
    /// on an STA thread), driven as a user drives it: its dialogs answered, its tabs selected, its buttons clicked, on its
    /// own UI thread. Needs a display (Xvfb). With a port, the instrument stand-in plays the XFe8 on it.
    /// </summary>
    internal sealed class App : IDisposable
    {
        public static readonly string Out = LoadFromOut.Out;

        private static readonly Type Program = typeof(MainWindow).Assembly.GetType("TorviNia.Program");
        private readonly Thread ui;
        private readonly Thread answerer;
        private Process standIn;
        private volatile bool running = true;

        // Kept as a Form: the program's types are loaded from out/ only once the module initializer has run.
        private readonly Form window;

        public MainWindow Window
        {
            get { return (MainWindow)window; }
        }

        /// <summary>The button the user presses in a message box, from its caption and text; null leaves it open.</summary>
        public Func<string, string, string> Answer = (caption, text) => "OK";

        /// <summary>The button the user presses when the controller asks through the prompt window; null leaves it open.</summary>
        public string Prompt = "OK";

        /// <summary>The file the user picks in a file dialog (and the type, 1-based, when not 0).</summary>
        public string FileName;
        public int FileType;

        /// <summary>What the user does in any other dialog the program opens, on the dialog's thread.</summary>
        public Action<Form> Dialog;

        private readonly System.Collections.Generic.HashSet<Form> handled = new System.Collections.Generic.HashSet<Form>();

        public App(bool xfe8 = false)
        {
            foreach (string file in Directory.Exists(XfeSettings.DataDirectory) ? Directory.GetFiles(XfeSettings.DataDirectory) : new string[0])
                File.Delete(file);
            string port = "";
            if (xfe8)
                port = StartStandIn();
            // The setting an installed instrument has: the port the instrument was last found on.
            using (var services = new CompositionContainer(new AggregateCatalog(
                new AssemblyCatalog(Assembly.LoadFrom(Path.Combine(Out, "Services", "XFE.Client.Services.dll"))),
                new AssemblyCatalog(Assembly.LoadFrom(Path.Combine(Out, "Instruments", "XfeInstruments.dll"))))))
            {
                var settings = services.GetExportedValue<IConfigurationService>();
                settings.Set(ConfigurationSetting.INSTRUMENT_PORT, port, "");
                // And the calibration settings of its Config.xml (dark target, LED targets and limits), as the
                // controller tests set them; the XFe8's also its calibrated motor positions and currents, its offset
                // search range and LED targets its diodes reach (later values replace earlier ones).
                foreach (string suffix in new[] { "96", "8" })
                    foreach (string setting in ("DarkTarget=1000 O2Target=15000 pHTarget=30000 MaximumLED=4000 CalibrationValidityPercentage=10 " +
                        "CalibrationFinalValidityPercentage=5 NumCalibrationPoints=1 InjectSecondsOpen=1" + (suffix == "96" ? "" :
                        " XLoad=12000 XMeasure=6000 XCalibrate=6000 XBarcode=3000 ZLoad=6000 ZMeasure=13000 ZCalibrate=13000 ZBarcode=2000 " +
                        "ZStrip=8000 ZInject=9000 ZWait=10000 ZTopMix=11000 ZBottomMix=13000 ZCalibrate2=12000 XStallCurrent=300 ZStallCurrent=200 " +
                        "XOperationCurrent=600 ZOperationCurrent=500 AutozeroMin=40000 AutozeroMax=50000 AutozeroDefault=45000 O2Target=8000 " +
                        "pHTarget=8000 MaximumLED=10000")).Split(' '))
                        settings.Set(setting.Split('=')[0] + suffix, setting.Split('=')[1], "");
            }

            // The window of a program started before in this process is not this one.
            Program.GetField("mf").SetValue(null, null);
            answerer = new Thread(AnswerDialogs) { IsBackground = true };
            answerer.Start();
            ui = new Thread(() => Program.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null));
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            if (!WaitFor(() => Mf != null && Mf._started, 120000))
                throw new InvalidOperationException("TorviNia did not start.");
            window = Mf;
        }

        private static MainWindow Mf
        {
            get { return (MainWindow)Program.GetField("mf").GetValue(null); }
        }

        public IInstrumentController Controller
        {
            get { return Window.GetController(); }
        }

        private string StartStandIn()
        {
            string port = Path.Combine(Path.GetTempPath(), "xfe-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            var start = new ProcessStartInfo("mono", Path.Combine(Out, "InstrumentStandIn.exe") + " --port " + port)
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
            };
            start.EnvironmentVariables.Remove("LD_PRELOAD");
            standIn = Process.Start(start);
            string line = standIn.StandardOutput.ReadLine();
            if (line == null || !line.StartsWith("ready"))
                throw new InvalidOperationException("stand-in did not start: " + line);
            return port;
        }

        /// <summary>An operator action on the stand-in ("door open", "cartridge in", ...).</summary>
        public string Operator(string action)
        {
            standIn.StandardInput.WriteLine(action);
            return standIn.StandardOutput.ReadLine();
        }

        /// <summary>Presses OK in the simulation choice, and in each message box the button Answer names.</summary>
        private void AnswerDialogs()
        {
            while (running)
            {
                Thread.Sleep(200);
                Form[] forms;
                try
                {
                    forms = Application.OpenForms.Cast<Form>().ToArray();
                }
                catch (InvalidOperationException)
                {
                    continue;
                }
                foreach (Form form in forms)
                {
                    if (!form.IsHandleCreated || !form.Visible)
                        continue;
                    string press = null;
                    Action act = null;
                    if (form is SimulationSelection)
                        press = "OK";
                    else if (form.GetType().Name == "MessageBoxForm")
                        press = Answer(form.Text, (string)form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
                    else if (form is ActionMessage)
                        press = Prompt;
                    else if (form.GetType().Name == "DialogForm" && FileName != null)
                        act = () => PickFile(form);
                    else if (form != Window && form.Modal && Dialog != null && handled.Add(form))
                        act = () => Dialog(form);
                    Button button = press == null ? null : form.Controls.OfType<Button>().FirstOrDefault(b => b.Text == press && b.Visible);
                    if (button != null)
                        act = button.PerformClick;
                    if (act != null)
                        form.BeginInvoke(act);
                }
            }
        }

        /// <summary>Types the file name into a file dialog, chooses its type and presses Open or Save.</summary>
        private void PickFile(Form dialog)
        {
            // Typed again each time the answerer sees the dialog until it closes: a name typed before the dialog
            // has filled its boxes is lost.
            if (FileName == null || !dialog.Visible)
                return;
            ComboBox[] boxes = dialog.Controls.OfType<ComboBox>().ToArray();
            ComboBox type = boxes.FirstOrDefault(b => b.DropDownStyle == ComboBoxStyle.DropDownList);
            if (FileType > 0 && type != null)
                type.SelectedIndex = FileType - 1;
            boxes.First(b => b.DropDownStyle == ComboBoxStyle.DropDown).Text = FileName;
            dialog.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
        }

        public static bool WaitFor(Func<bool> condition, int milliseconds = 20000)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                if (condition())
                    return true;
                Thread.Sleep(100);
            }
            return condition();
        }

        public void Ui(Action action)
        {
            Window.Invoke(action);
        }

        public T Ui<T>(Func<T> function)
        {
            return (T)Window.Invoke(function);
        }

        public static T Get<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>The main window's control of that name (a tab, a light).</summary>
        public T Control<T>(string name)
        {
            return Get<T>(Window, name);
        }

        /// <summary>Runs an event handler of a control (or of the control it extends) on the UI thread, as a click on its button does.</summary>
        public void Click(object owner, string handler, object sender = null)
        {
            MethodInfo method = null;
            for (Type type = owner.GetType(); method == null; type = type.BaseType)
                method = type.GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
            Ui(() => method.Invoke(owner, new object[] { sender, EventArgs.Empty }));
            FileName = null;
        }

        /// <summary>Opens a dialog with its button; in it the user does what <paramref name="user"/> says, then presses <paramref name="press"/>.</summary>
        public void Edit(object owner, string handler, Action<Form> user, string press = "buttonOK")
        {
            Exception error = null;
            Dialog = form =>
            {
                try
                {
                    user(form);
                }
                catch (Exception e)
                {
                    error = e;
                }
                Get<Button>(form, press).PerformClick();
            };
            Click(owner, handler);
            Dialog = null;
            if (error != null)
                throw error;
        }

        /// <summary>The text a dialog's box shows; the user types another.</summary>
        public static string Swap(Form form, string box, string text)
        {
            TextBox t = Get<TextBox>(form, box);
            string shown = t.Text;
            t.Text = text;
            return shown;
        }

        /// <summary>Selects a tab of the main window by its page's name, as a click on it does.</summary>
        public void SelectTab(string page)
        {
            Ui(() =>
            {
                var tabs = Control<TabControl>("MainTab");
                tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(p => p.Name == page);
            });
        }

        public void Dispose()
        {
            if (ui.IsAlive)
            {
                // A run still going ends first: its thread reports to the window.
                if (Controller.RunningProtocol)
                {
                    Controller.AbortAction();
                    WaitFor(() => !Controller.RunningProtocol, 60000);
                }
                // Ends the program as a lost connection does: no questions; then the controller is closed.
                // Its status timer and its other windows (the prompt, the status window) go with it, as with the
                // program's process: the next program started in this process must not find them, tied to this
                // program's ended thread (the timer would report the closed controller as a lost connection).
                Get<System.Timers.Timer>(Window, "statusTimer")?.Dispose();
                Ui(() =>
                {
                    Window._SpecialClose = true;
                    Window.Close();
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                        form.Dispose();
                });
                ui.Join(30000);
                Controller.Close();
            }
            running = false;
            answerer.Join();
            if (standIn != null)
            {
                if (!standIn.HasExited)
                    standIn.Kill();
                standIn.WaitForExit();
            }
        }
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>The compiler's module initializer marker, which .NET Framework 4.8 lacks (Mono runs the initializer).</summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
