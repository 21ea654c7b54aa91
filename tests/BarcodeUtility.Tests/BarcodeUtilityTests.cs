/*
 * Drives the barcode utility's main form the way a user would, reading its private controls and
 * calling its private click handlers by name through reflection. Each test points the scanner at a
 * temporary file of labels through SNAPI_SCANNER_FILE and builds MainForm into the static
 * Program.mf. The constructor and Dispose bracket every test, so the form, the environment
 * variable and the directory never carry over between tests. One test runs Program.Main on its own
 * STA thread and posts real mouse messages, so an unhandled exception passes through the program's
 * message loop and its error dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BarcodeUtility;
using ClosedXML.Excel;
using Xunit;

namespace BarcodeUtility.Tests
{
    /// <summary>
    /// The utility as Program starts it: the main form with its two tabs over the reader, the scanner stand-in reading
    /// the labels written in a file. Needs a display (Xvfb).
    /// </summary>
    public class BarcodeUtilityTests : IDisposable
    {
        /// <summary>
        /// The decode test expects this label split into type W, serial 80189 and lot 11014, and
        /// expects its B, F and A groups to yield the sensor values asserted there.
        /// </summary>
        private const string Cartridge = "W8018911014B**+473-6-980-4300F+231-2***000A***+450-1150V***+450-1150";
        private const string Plate = "V4545678901B";

        /// <summary>
        /// A GUID in the name gives each test instance its own directory, so no two tests share a
        /// scanner file or a QC log.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "barcode-utility-" + Guid.NewGuid().ToString("N"));
        private readonly string scannerFile;

        public BarcodeUtilityTests()
        {
            Directory.CreateDirectory(dir);
            scannerFile = Path.Combine(dir, "scanner.txt");
            // This is set before any MainForm exists, because both Start and Main create the form
            // afterwards and the form must find the labels written here.
            Environment.SetEnvironmentVariable("SNAPI_SCANNER_FILE", scannerFile);
        }

        public void Dispose()
        {
            // Program.mf is static and shared by all tests, so it is closed, disposed and nulled.
            // The threaded test closes its form on its own thread and nulls the field itself, so
            // this block is skipped there.
            if (Program.mf != null)
            {
                Program.mf.Close();
                Program.mf.Dispose();
                Program.mf = null;
            }
            Environment.SetEnvironmentVariable("SNAPI_SCANNER_FILE", null);
            Directory.Delete(dir, true);
        }

        /// <summary>Starts the main form with these labels in the scanner's view (none: no scanner).</summary>
        private void Start(params string[] labels)
        {
            // With no labels no file is written, so the form starts with no scanner to read; the
            // last test relies on this.
            if (labels.Length > 0)
                File.WriteAllLines(scannerFile, labels);
            Program.mf = new MainForm();
            Program.mf.Show();
        }

        private static T Get<T>(object owner, string name)
        {
            // A misspelt field name makes GetField return null, and the call then throws
            // NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        private static void Click(object owner, string handler)
        {
            // Calls the handler directly with a null sender and EventArgs.Empty, so it runs even
            // when its button is disabled and needs no message loop.
            owner.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, new object[] { null, EventArgs.Empty });
        }

        private static string Text(object owner, string box)
        {
            return Get<Control>(owner, box).Text;
        }

        [Fact]
        public void TriggerLogsEachReadToTodaysSheetWithAPictureOfAFailure()
        {
            Start("cartridge=" + Cartridge);
            var qc = Get<BarcodeQCTabCtrl>(Program.mf, "barcodeQCTabCtrl");
            string log = Path.Combine(dir, "qc.xlsx");
            using (var book = new XLWorkbook())
            {
                book.Worksheets.Add("Earlier");
                book.SaveAs(log);
            }
            // The log already holds a sheet named Earlier, so the asserts can show that logging
            // adds today's sheet without dropping the existing one.
            qc.GetType().GetField("OutputFile", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(qc, log);

            // The first trigger reads as a cartridge. After radioPlate is checked, the second
            // trigger reads as a plate, and it fails because the file holds only a cartridge
            // label.
            Click(qc, "buttonFireTrigger_Click");
            Get<RadioButton>(qc, "radioPlate").Checked = true;
            Click(qc, "buttonFireTrigger_Click");

            using (var book = new XLWorkbook(log))
            {
                var sheet = book.Worksheet(DateTime.Now.ToLongDateString());
                Assert.Equal(new[] { "Time", "Barcode", "Type", "Success", "Image File" }, sheet.Row(1).Cells(1, 5).Select(c => c.GetString()));
                Assert.True(sheet.Cell("A1").Style.Font.Bold);
                // The Time cell is stored as text, not as a date.
                Assert.Equal(XLDataType.Text, sheet.Cell("A2").DataType);
                // Row 2 holds the successful cartridge read, whose Image File cell is empty. Row 3
                // holds the failed plate read, with an empty barcode and Success false.
                Assert.Equal(new object[] { Cartridge, "Cartridge", true, "" }, sheet.Row(2).Cells(2, 5).Select(c => c.Value));
                Assert.Equal(new object[] { "", "Plate", false }, sheet.Row(3).Cells(2, 4).Select(c => c.Value));
                // Only the failed read has an image. Its path starts with the log's directory and
                // qc_img_, and its first bytes FF D8 are the JPEG start-of-image marker.
                string image = sheet.Cell("E3").GetString();
                Assert.StartsWith(dir + "\\qc_img_", image);
                Assert.Equal(new byte[] { 0xFF, 0xD8 }, File.ReadAllBytes(image).Take(2));
                Assert.True(book.Worksheets.Contains("Earlier"));
            }
            // Each trigger press adds one list item, the failed read included.
            Assert.Equal(2, Get<ListView>(qc, "listView1").Items.Count);
        }

        [Fact]
        public void ReadCartridgeShowsItsFieldsAndSensorGroups()
        {
            Start("cartridge=" + Cartridge);
            var decode = Get<DecodeBarcodeTabCtrl>(Program.mf, "decodeBarcodeTabCtrl");

            Click(decode, "buttonTrigger_Click");

            Assert.Equal(Cartridge, Text(decode, "textFullCartridge"));
            Assert.Equal(new[] { "W", "80189", "11014" }, new[] { "textCartridgeType", "textCartridgeSerial", "textCartridgeLot" }.Select(b => Text(decode, b)));
            Assert.Equal(new[] { "B", "F", "A" }, new[] { "textType1", "textType2", "textType3" }.Select(b => Text(decode, b)));
            // Each value is shown with six decimals and is read as mantissa and exponent: +473-6
            // gives 473 × 10^-6 = 0.000473, +231-2 gives 2.31 and +450-1 gives 45.0.
            Assert.Equal((0.000473).ToString("F6"), Text(decode, "textV3_1"));
            Assert.Equal((2.31).ToString("F6"), Text(decode, "textV1_2"));
            Assert.Equal((45.0).ToString("F6"), Text(decode, "textV4_3"));
            // The three-digit targets 300, 000 and 150 in the label show as 30000, 0 and 15000.
            Assert.Equal(new[] { "30000", "0", "15000" }, new[] { "textT1", "textT2", "textT3" }.Select(b => Text(decode, b)));
        }

        [Fact]
        public void ReadPlateShowsItsFields()
        {
            Start("plate=" + Plate);
            var decode = Get<DecodeBarcodeTabCtrl>(Program.mf, "decodeBarcodeTabCtrl");

            // A plate label splits into one type character, a five-digit serial, a five-digit lot
            // and one orientation character: V, 45456, 78901, B.
            Click(decode, "buttonTrigger2_Click");

            Assert.Equal(Plate, Text(decode, "textFullPlate"));
            Assert.Equal(new[] { "V", "45456", "78901", "B" },
                new[] { "textPlateType", "textPlateSerial", "textPlateLot", "textPlateOrientation" }.Select(b => Text(decode, b)));
        }

        [Fact]
        public void TypedBarcodesAreDecodedAndTheO2GroupShowsItsKsvFirst()
        {
            Start("plate=" + Plate);
            var decode = Get<DecodeBarcodeTabCtrl>(Program.mf, "decodeBarcodeTabCtrl");
            // Typed text is decoded without the scanner. The two ampersands leave the first two
            // types empty, and +231+0 gives 231 × 10^0 = 231 in textV1_3 for the A group.
            Get<TextBox>(decode, "textFullCartridge").Text = "W8012345678&&A+231+0***%";
            Get<TextBox>(decode, "textFullPlate").Text = "K1112222233K";

            Click(decode, "buttonDecodeCartridge_Click");
            Click(decode, "buttonDecodePlate_Click");

            Assert.Equal(new[] { "W", "80123", "45678" }, new[] { "textCartridgeType", "textCartridgeSerial", "textCartridgeLot" }.Select(b => Text(decode, b)));
            Assert.Equal(new[] { "", "", "A" }, new[] { "textType1", "textType2", "textType3" }.Select(b => Text(decode, b)));
            Assert.Equal((231.0).ToString("F6"), Text(decode, "textV1_3"));
            Assert.Equal(new[] { "K", "11122", "22233", "K" },
                new[] { "textPlateType", "textPlateSerial", "textPlateLot", "textPlateOrientation" }.Select(b => Text(decode, b)));
        }

        /// <summary>
        /// A press of the button as a user's click comes: a mouse down and up in the button, posted to its window's queue
        /// and dispatched by the program's message loop (through Mono's message posting, which is not public).
        /// </summary>
        private static void Press(Button button)
        {
            Type xplat = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
            Type msg = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
            MethodInfo post = xplat.GetMethod("PostMessage", BindingFlags.Static | BindingFlags.NonPublic, null,
                new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null);
            // Posting from the UI thread through BeginInvoke makes the handler run from the
            // message loop, where an exception reaches the program's thread exception dialog.
            button.BeginInvoke(new Action(() =>
            {
                // 0x201 and 0x202 are the Win32 left-button down and up messages. wParam 1 marks
                // the left button as held, and lParam 0x50005 packs x = 5 and y = 5, a point
                // inside the button.
                post.Invoke(null, new[] { button.Handle, Enum.ToObject(msg, 0x201), (object)(IntPtr)1, (IntPtr)0x50005 });
                post.Invoke(null, new[] { button.Handle, Enum.ToObject(msg, 0x202), (object)IntPtr.Zero, (IntPtr)0x50005 });
            }));
        }

        private static bool WaitFor(Func<bool> condition)
        {
            // Polls up to 200 times at 100 ms, about 20 seconds, then tests the condition once
            // more so that a late success still counts.
            for (int i = 0; i < 200 && !condition(); i++)
                Thread.Sleep(100);
            return condition();
        }

        [Fact]
        public void AnErrorOfADecodeIsShownAndAfterContinueTheProgramStillDecodes()
        {
            File.WriteAllLines(scannerFile, new[] { "plate=" + Plate });
            // Main is private, so it is invoked by reflection. WinForms needs its thread in a
            // single-threaded apartment, which must be set before Start.
            var ui = new Thread(() => typeof(Program).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null));
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // Once its window is made on the program's thread (Mono takes the thread after the handle).
            Assert.True(WaitFor(() => Program.mf != null && Program.mf.InvokeRequired));
            MainForm main = Program.mf;
            var decode = Get<DecodeBarcodeTabCtrl>(main, "decodeBarcodeTabCtrl");
            var button = Get<Button>(decode, "buttonDecodePlate");
            // The controls belong to the program's thread, so the tab is selected and the invalid
            // text Q12 is set through Invoke.
            main.Invoke(new Action(() =>
            {
                Get<TabControl>(main, "tabs").SelectedIndex = 1;
                Get<TextBox>(decode, "textFullPlate").Text = "Q12";
            }));

            Press(button);
            ThreadExceptionDialog dialog = null;
            Assert.True(WaitFor(() => (dialog = Application.OpenForms.OfType<ThreadExceptionDialog>().FirstOrDefault()) != null && dialog.Visible));
            // The Ignore button is the dialog's continue choice. It is clicked on the dialog's own
            // thread, and the dialog closes while Main's loop goes on.
            dialog.BeginInvoke(new Action(dialog.Controls.OfType<Button>().Single(b => b.DialogResult == DialogResult.Ignore).PerformClick));
            Assert.True(WaitFor(() => !dialog.Visible));
            main.Invoke(new Action(() => Get<TextBox>(decode, "textFullPlate").Text = Plate));
            Press(button);

            // The second press decodes the valid plate only if the loop survived the exception.
            Assert.True(WaitFor(() => (string)main.Invoke(new Func<string>(() => Text(decode, "textPlateSerial"))) == "45456"));
            Assert.True(ui.IsAlive);
            // Closing the form ends Main and its thread. The field is then nulled so that Dispose
            // does not close the form again from this thread.
            main.Invoke(new Action(main.Close));
            Assert.True(ui.Join(10000));
            Program.mf = null;
        }

        [Fact]
        public void WithoutAScannerTheTabsDisableTheirButtons()
        {
            // With no labels there is no scanner, so the QC tab is disabled as a whole and each
            // decode button is disabled.
            Start();
            var decode = Get<DecodeBarcodeTabCtrl>(Program.mf, "decodeBarcodeTabCtrl");

            Assert.False(Get<BarcodeQCTabCtrl>(Program.mf, "barcodeQCTabCtrl").Enabled);
            Assert.All(new[] { "buttonTrigger", "buttonTrigger2", "buttonDecodeCartridge", "buttonDecodePlate" },
                b => Assert.False(Get<Button>(decode, b).Enabled));
        }
    }
}
