using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dorlario.HoningHMI.Controls;
using Dorlario.HoningHMI.PrintForms;

namespace Dorlario.HoningHMI.Example
{
    /// <summary>
    /// Does the operator panel's part for the print module: one parameter screen whose Print button
    /// hands its screens and part data to Print.BeginPrint.
    /// </summary>
    public class ParameterScreen : Form
    {
        private TabControl tabScreens = new TabControl();
        private TabPage tabPart = new TabPage("Part");
        private TabPage tabGearing = new TabPage("Gearing");
        private GroupBox grpFlank = new GroupBox();
        private Panel pnlMeasure = new Panel();
        private Dictionary<string, TextBox> fields = new Dictionary<string, TextBox>();

        [STAThread]
        public static void Main()
        {
            Application.Run(new ParameterScreen());
        }

        public ParameterScreen()
        {
            Text = "Parameter screen";
            ClientSize = new Size(760, 445);
            tabScreens.Bounds = new Rectangle(10, 10, 740, 380);
            tabScreens.TabPages.AddRange(new[] { tabPart, tabGearing });

            string[,] _parts = { { "Drawing No.", "WZ-4711" }, { "Number of teeth", "37" }, { "Modul", "2.5" }, { "Helixangle", "18.5" },
                { "Part file", "gear37.prt" }, { "Gearing file", "gear37.gea" }, { "Measuring file", "gear37.mea" } };
            for (int i = 0; i < _parts.GetLength(0); i++)
            {
                tabPart.Controls.Add(new Label { Text = _parts[i, 0], Bounds = new Rectangle(10, 10 + i * 30, 120, 22), TextAlign = ContentAlignment.MiddleLeft });
                fields[_parts[i, 0]] = new TextBox { Text = _parts[i, 1], Bounds = new Rectangle(140, 10 + i * 30, 160, 22) };
                tabPart.Controls.Add(fields[_parts[i, 0]]);
            }
            tabPart.Controls.Add(new CheckBox { Text = "Dressing active", Checked = true, Bounds = new Rectangle(340, 10, 200, 22) });
            tabPart.Controls.Add(new Button { Text = "Load part", Bounds = new Rectangle(340, 40, 120, 28) });

            grpFlank.Text = "Flank";
            grpFlank.Bounds = new Rectangle(10, 10, 200, 80);
            grpFlank.Controls.Add(new RadioButton { Text = "Left", Checked = true, Bounds = new Rectangle(10, 20, 120, 22) });
            grpFlank.Controls.Add(new RadioButton { Text = "Right", Bounds = new Rectangle(10, 45, 120, 22) });
            DataGridView _grid = new DataGridView { Bounds = new Rectangle(10, 100, 710, 200), AllowUserToAddRows = false };
            _grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Stroke" });
            _grid.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = "Active" });
            DataGridViewComboBoxColumn _mode = new DataGridViewComboBoxColumn { HeaderText = "Mode" };
            _mode.Items.AddRange("Rough", "Finish");
            _grid.Columns.Add(_mode);
            _grid.Columns.Add(new DataGridViewButtonColumn { HeaderText = "Teach" });
            _grid.Columns.Add(new DataGridViewImageColumn { HeaderText = "State" });
            // Under Mono a column's InheritedStyle lacks the grid's font, which the printout measures with.
            foreach (DataGridViewColumn _column in _grid.Columns)
                _column.DefaultCellStyle.Font = _grid.Font;
            _grid.Rows.Add("1", true, "Rough", "Teach", new Bitmap(16, 16));
            _grid.Rows.Add("2", true, "Finish", "Teach", new Bitmap(16, 16));
            _grid.Rows.Add("3", false, "Finish", "Teach", new Bitmap(16, 16));
            pnlMeasure.Bounds = new Rectangle(220, 10, 500, 80);
            pnlMeasure.Controls.Add(new Label { Text = "Spindle", Bounds = new Rectangle(10, 10, 100, 22) });
            pnlMeasure.Controls.Add(new PanelAnalogValues { Text = "1200 rpm", Bounds = new Rectangle(120, 10, 300, 60) });
            tabGearing.Controls.AddRange(new Control[] { grpFlank, pnlMeasure, _grid });

            Button _print = new Button { Text = "Print", Bounds = new Rectangle(650, 400, 100, 32) };
            _print.Click += btn_Print_Click;
            Controls.AddRange(new Control[] { tabScreens, _print });
        }

        private void btn_Print_Click(object sender, EventArgs e)
        {
            LanguageFiles _languageFile = new LanguageFiles();
            _languageFile.WstNo = fields["Drawing No."].Text;
            _languageFile.NumberOfTeeth = fields["Number of teeth"].Text;
            _languageFile.Modul = fields["Modul"].Text;
            _languageFile.Beta = fields["Helixangle"].Text;
            _languageFile.FilePart = fields["Part file"].Text;
            _languageFile.FileGearing = fields["Gearing file"].Text;
            _languageFile.FileMeasure = fields["Measuring file"].Text;

            Bitmap _profile = new Bitmap(600, 200);
            using (Graphics g = Graphics.FromImage(_profile))
            {
                g.Clear(Color.White);
                g.DrawBezier(Pens.Black, 20, 180, 200, 20, 400, 20, 580, 180);
            }

            List<PrintObjects> _list = new List<PrintObjects>
            {
                new PrintObjects(tabPart, Category.Workpiece),
                new PrintObjects(tabGearing, Category.Gearing),
                new PrintObjects(grpFlank, Category.Gearing),
                new PrintObjects(_profile, Category.Gearing),
                new PrintObjects(pnlMeasure, Category.Meassuring)
            };
            new Print().BeginPrint(_list, _languageFile);
        }
    }
}
