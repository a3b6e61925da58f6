using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dorlario.HoningHMI.Controls;
using Xunit;

namespace Dorlario.HoningHMI.PrintForms.Tests
{
    /// <summary>
    /// Works the Print Settings dialog that Print.BeginPrint opens, as a user would, and reads what
    /// reaches the stand-in printer (stubs/printer.sh): one "%%Page:" line per printed page.
    /// </summary>
    public class PrintTests
    {
        static readonly string Printout = Environment.GetEnvironmentVariable("HONING_PRINTOUT") ?? "/tmp/honing-printout/printout.ps";

        readonly Form screen = new Form { Width = 1100, Height = 700 };
        readonly LanguageFiles languageFile = new LanguageFiles { FilePart = "part42.prt", FileGearing = "gear.gea" };
        readonly Print print = new Print();
        Form dialog;
        string painted = "";

        /// <summary>
        /// A shown screen panel whose inner panel records when the printout draws it.
        /// </summary>
        Panel Screen(string name)
        {
            var panel = new Panel { Bounds = new Rectangle(0, 0, 640, 200) };
            var inner = new Panel { Bounds = new Rectangle(10, 10, 100, 50) };
            inner.Paint += (s, e) => painted += name;
            panel.Controls.Add(inner);
            panel.Controls.Add(new Label { Text = name, Bounds = new Rectangle(120, 10, 100, 20) });
            screen.Controls.Add(panel);
            return panel;
        }

        T Find<T>(string name) where T : Control
        {
            return (T)dialog.Controls.Find(name, true).Single();
        }

        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Calls BeginPrint, runs work on the open dialog, and returns the printed pages, or -1 when
        /// no job reached the printer.
        /// </summary>
        int Run(List<PrintObjects> list, Action work)
        {
            screen.Show();
            File.Delete(Printout);
            var timer = new System.Windows.Forms.Timer { Interval = 500 };
            timer.Tick += (s, e) =>
            {
                dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "PrintSettings");
                if (dialog == null) return;
                timer.Stop();
                Application.DoEvents();
                work();
            };
            timer.Start();
            print.BeginPrint(list, languageFile);
            timer.Dispose();
            for (int i = 0; i < 120 && Lpstat("-o") != ""; i++)
                Thread.Sleep(500);
            screen.Hide();
            return File.Exists(Printout) ? File.ReadAllLines(Printout).Count(l => l.StartsWith("%%Page:")) : -1;
        }

        static string Lpstat(string args)
        {
            var p = Process.Start(new ProcessStartInfo("lpstat", args) { RedirectStandardOutput = true, UseShellExecute = false });
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output.Trim();
        }

        void Click(string button)
        {
            Find<Button>(button).PerformClick();
        }

        [Fact]
        public void DialogTakesEveryCaptionFromTheCallersTexts()
        {
            foreach (FieldInfo field in typeof(LanguageFiles).GetFields().Where(f => f.FieldType == typeof(string)))
                field.SetValue(languageFile, "#" + field.Name);
            languageFile.cbo_ScalingTyp = new[] { "#none", "#fit" };
            var captions = new Dictionary<string, string>();
            int pages = Run(new List<PrintObjects> { new PrintObjects(Screen("A"), Category.Workpiece) }, () =>
            {
                captions["PrintSettings"] = dialog.Text;
                foreach (Control control in All(dialog))
                    captions[control.Name] = control.Text;
                captions["cbo_ScalingTyp"] = string.Join("|", Find<ComboBox>("cbo_ScalingTyp").Items.Cast<string>());
                Click("btn_Cancel");
            });
            Assert.Equal(-1, pages);
            foreach (string name in new[] { "PrintSettings", "gB_Printer", "lbl_PrinterName", "lbl_PrinterStatus", "lbl_PrinterType", "gB_SelectCategory", "chk_All",
                "chk_Workpiece", "chk_Gearing", "chk_Honingring", "chk_Measuring", "chk_Loading", "chk_HeadDresser", "chk_Dresser", "chk_VSP", "chk_Skv", "chk_Grd",
                "chk_VarCham", "lbl_ScaleTyp", "lbl_Copies", "chk_Sorted", "btn_OK", "btn_Cancel", "btn_PageSetup" })
                Assert.Equal("#" + name, captions[name]);
            Assert.Equal("#Pages: 2", captions["Pages"]);
            Assert.Equal("#none|#fit", captions["cbo_ScalingTyp"]);
        }

        static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        [Fact]
        public void PrinterListsTheInstalledPrintersAndPrintsOnTheChosenOne()
        {
            string status = null;
            int pages = Run(new List<PrintObjects> { new PrintObjects(Screen("A"), Category.Workpiece) }, () =>
            {
                var printers = Find<ComboBox>("cbo_Printer");
                Assert.Equal(PrinterSettings.InstalledPrinters.Cast<string>(), printers.Items.Cast<string>());
                printers.SelectedItem = "HoningPrinter";
                status = Find<Label>("lbl_Status").Text + "/" + Find<Label>("lbl_Type").Text;
                Click("btn_OK");
            });
            Assert.Equal("Ready/Color printer", status);
            Assert.Equal("HoningPrinter", Field<PrintDocument>(print, "printDocument").PrinterSettings.PrinterName);
            Assert.Equal(2, pages);
        }

        [Fact]
        public void CategoryBoxesDecideWhatPrintsAndThePageCount()
        {
            var list = new List<PrintObjects> { new PrintObjects(Screen("G1"), Category.Gearing), new PrintObjects(Screen("W1"), Category.Workpiece),
                new PrintObjects(Screen("G2"), Category.Gearing), new PrintObjects(Screen("L1"), Category.Loading), new PrintObjects(Screen("G3"), Category.Gearing) };
            var counts = new List<string>();
            int pages = Run(list, () =>
            {
                counts.Add(Find<Label>("Pages").Text);
                Find<CheckBox>("chk_All").Checked = false;
                counts.Add(Find<Label>("Pages").Text);
                Find<CheckBox>("chk_Gearing").Checked = true;
                counts.Add(Find<Label>("Pages").Text);
                Find<CheckBox>("chk_Workpiece").Checked = true;
                counts.Add(Find<Label>("Pages").Text);
                var document = Field<PrintDocument>(dialog, "document");
                document.BeginPrint += (s, e) => painted = "";
                document.PrintPage += (s, e) => painted += "|";
                Click("btn_OK");
            });
            Assert.Equal(new[] { "Pages: 5", "Pages: 1", "Pages: 3", "Pages: 4" }, counts);
            Assert.Equal(4, pages);
            // Cover sheet, then in enum order at most two objects a page, each category in list order.
            Assert.Equal("|W1|G1G2|G3|", painted);
        }

        [Fact]
        public void ScalingEntryOneFitsToThePrinterMargins()
        {
            var list = new List<PrintObjects> { new PrintObjects(new Bitmap(320, 100), Category.Workpiece) };
            var margins = new List<int>();
            foreach (int entry in new[] { 1, 0 })
            {
                Run(list, () =>
                {
                    Find<ComboBox>("cbo_ScalingTyp").SelectedIndex = entry;
                    Click("btn_OK");
                });
                margins.Add(Field<PrintDocument>(print, "printDocument").DefaultPageSettings.Margins.Top);
            }
            Assert.Equal(new[] { 100, 39 }, margins);
        }

        [Fact]
        public void CopiesAndCollateReachThePrinter()
        {
            int pages = Run(new List<PrintObjects> { new PrintObjects(Screen("A"), Category.Workpiece) }, () =>
            {
                Find<NumericUpDown>("nud_Copies").Value = 3;
                Find<CheckBox>("chk_Sorted").Checked = true;
                Click("btn_OK");
            });
            PrinterSettings settings = Field<PrintDocument>(print, "printDocument").PrinterSettings;
            Assert.Equal(3, settings.Copies);
            Assert.True(settings.Collate);
            Assert.Equal(6, pages);
        }

        [Fact]
        public void PageSetupOpensThePageSetupForTheDocument()
        {
            string opened = null;
            Run(new List<PrintObjects> { new PrintObjects(Screen("A"), Category.Workpiece) }, () =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 500 };
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    Form pageSetup = Application.OpenForms.Cast<Form>().Last();
                    opened = pageSetup.Text;
                    pageSetup.Close();
                };
                timer.Start();
                Click("btn_PageSetup");
                Click("btn_Cancel");
            });
            Assert.Equal("Page Setup", opened);
        }

        [Fact]
        public void OkPrintsTheCoverSheetAndTheCategoryPagesUnderTheDocumentName()
        {
            var list = new List<PrintObjects> { new PrintObjects(Screen("W1"), Category.Workpiece), new PrintObjects(new Bitmap(640, 300), Category.Gearing) };
            int pages = Run(list, () => Click("btn_OK"));
            Assert.Equal(3, pages);
            Assert.Equal("HoningScreens_part42_" + DateTime.Now.ToString("yyyyMMdd"), Field<PrintDocument>(print, "printDocument").DocumentName);
        }

        [Fact]
        public void CancelPrintsNothing()
        {
            Assert.Equal(-1, Run(new List<PrintObjects> { new PrintObjects(Screen("A"), Category.Workpiece) }, () => Click("btn_Cancel")));
        }

        [Fact]
        public void NoCheckedCategoryPrintsNoContent()
        {
            Run(new List<PrintObjects> { new PrintObjects(Screen("A"), Category.Workpiece) }, () =>
            {
                Find<CheckBox>("chk_All").Checked = false;
                Click("btn_OK");
            });
            // The job holds at most one page, and nothing is drawn on it: no font is needed.
            Assert.DoesNotContain(File.ReadAllLines(Printout), l => l.StartsWith("%%BeginResource: font"));
        }

        [Fact]
        public void ScreensAreDrawnControlByControl()
        {
            var tabs = new TabControl { Bounds = new Rectangle(0, 0, 1000, 600) };
            var first = new TabPage("first");
            var second = new TabPage("second");
            tabs.TabPages.AddRange(new[] { first, second });
            var group = new GroupBox { Text = "group", Bounds = new Rectangle(10, 10, 300, 200) };
            group.Controls.Add(new Label { Text = "label", Bounds = new Rectangle(10, 20, 100, 20), TextAlign = ContentAlignment.MiddleCenter });
            group.Controls.Add(new TextBox { Text = "text", Bounds = new Rectangle(10, 45, 100, 20), TextAlign = HorizontalAlignment.Right });
            group.Controls.Add(new CheckBox { Text = "check", Checked = true, Bounds = new Rectangle(10, 70, 100, 20) });
            group.Controls.Add(new RadioButton { Text = "radio", Checked = true, Bounds = new Rectangle(10, 95, 100, 20) });
            group.Controls.Add(new RadioButton { Text = "other", Bounds = new Rectangle(10, 120, 100, 20) });
            group.Controls.Add(new Button { Text = "button", Bounds = new Rectangle(10, 145, 100, 25) });
            var split = new SplitContainer { Bounds = new Rectangle(320, 10, 900, 150) };
            split.Panel1.Controls.Add(new RichTextBox { Text = "rich", Bounds = new Rectangle(5, 5, 200, 60) });
            var analog = new PanelAnalogValues { Text = "1200 rpm", Bounds = new Rectangle(320, 170, 200, 40) };
            var user = new UserControl { Bounds = new Rectangle(10, 220, 1200, 40) };
            user.Controls.Add(new Label { Text = "user", Bounds = new Rectangle(0, 0, 100, 20) });
            // The grid keeps its new row, whose cells are empty.
            var grid = new DataGridView { Bounds = new Rectangle(10, 270, 700, 150) };
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "text" });
            grid.Columns.Add(new DataGridViewLinkColumn { HeaderText = "link" });
            grid.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = "check" });
            grid.Columns.Add(new DataGridViewButtonColumn { HeaderText = "button" });
            var combo = new DataGridViewComboBoxColumn { HeaderText = "combo" };
            combo.Items.AddRange("a", "b");
            grid.Columns.Add(combo);
            grid.Columns.Add(new DataGridViewImageColumn { HeaderText = "image" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "hidden", Visible = false });
            // Under Mono a column's InheritedStyle lacks the grid's font, which printDGV measures with.
            foreach (DataGridViewColumn column in grid.Columns)
                column.DefaultCellStyle.Font = grid.Font;
            grid.Rows.Add("x", "link", true, "go", "a", new Bitmap(16, 16), "h");
            grid.Rows.Add("y", "link", false, "stop", "b", new Bitmap(16, 16), "h");
            second.Controls.AddRange(new Control[] { group, split, analog, user, grid });
            screen.Controls.Add(tabs);
            var list = new List<PrintObjects> { new PrintObjects(second, Category.Gearing), new PrintObjects(new Bitmap(640, 300), Category.Gearing) };
            int splitterDistance = 0;
            int pages = Run(list, () =>
            {
                tabs.SelectedTab = first;
                splitterDistance = split.SplitterDistance;
                Click("btn_OK");
            });
            Assert.Equal(2, pages);
            Assert.Same(second, tabs.SelectedTab);
            Assert.Equal(splitterDistance, split.SplitterDistance);
            Assert.Equal(1200, user.Width);
        }
    }
}
