/*
 * Prints selected parts of the operator screens as paged documents: a cover sheet first, then
 * content pages with a common frame and header, each showing up to NoOfCtrPerPage controls or
 * images of one category. BeginPrint counts the supplied PrintObjects per category, stores the
 * list and language strings, and shows the settings dialog. Printing then runs through the
 * PrintDocument events: printDocument_BeginPrint sets the margins and copies the objects of the
 * checked categories into a work list. Each printDocument_PrintPage call draws one page and
 * removes what it drew from that list. Controls are redrawn from their properties by printForm and
 * printDGV, which recurse through child controls.
 */
using Dorlario.HoningHMI.Controls;
using Dorlario.HoningHMI.PrintForms.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Dorlario.HoningHMI.PrintForms
{
    /// <summary>
    /// One instance keeps its category counts and checkbox list between jobs, and BeginPrint resets
    /// the counts on each call, so the same object can serve repeated prints.
    /// </summary>
    public class Print
    {
        #region Variables
        /// <summary>
        /// Each checkbox's Tag holds a Category. The checked ones decide which categories print,
        /// how many pages MaxPageNumber counts, and which file names the cover sheet lists.
        /// </summary>
        private List<CheckBox> listChkCat = new List<CheckBox>();
        /// <summary>
        /// Maximum number of objects placed on one content page. The cover page is not limited by
        /// it.
        /// </summary>
        private int noOfCtrPerPage = 2;
        /// <summary>
        /// Set at the start of each job from the event's PrintAction. It is true only when the job
        /// renders to a preview.
        /// </summary>
        private bool printToPreview;
        /// <summary>
        /// Page currently being drawn, counted from 1. Page 1 is always the cover sheet, and
        /// content pages start at 2.
        /// </summary>
        private int pageNumber;
        private int startPageNumber;
        private bool fitToPaper;

        /// <summary>
        /// Number of objects per category in the current list, indexed by the Category value cast
        /// to int. BeginPrint refills it before each dialog.
        /// </summary>
        private int[] countPrintObjects;
        private bool[] usePrintObjects;

        private PrintDocument printDocument;
        /// <summary>
        /// Objects passed to BeginPrint. The field is set only for the length of that call, and
        /// PrintPage reads its Count to decide whether more pages follow.
        /// </summary>
        private List<PrintObjects> CtrList;
        /// <summary>
        /// Work queue for one job. printDocument_BeginPrint fills it with the objects of checked
        /// categories, and each content page removes the objects it drew.
        /// </summary>
        private List<PrintObjects> tempCtrListForPrint;
        /// <summary>
        /// Source of every localized text on the pages: headings, file names, cover sheet labels
        /// and values.
        /// </summary>
        private LanguageFiles languageFile;
        #endregion

        #region Properties
        internal List<CheckBox> ListChkCat
        {
            get { return listChkCat; }
            set { listChkCat = value; }
        }
        internal int NoOfCtrPerPage
        {
            get { return noOfCtrPerPage; }
            set { noOfCtrPerPage = value; }
        }
        internal int[] CountPrintObjects
        {
            get { return countPrintObjects; }
            set { countPrintObjects = value; }
        }
        /// <summary>
        /// Total page count, with the cover included. Each checked category adds its object count
        /// divided by the objects per page, then rounded.
        /// </summary>
        internal int MaxPageNumber
        {
            get
            {
                int _iMaxPageNumber = 0;

                // Category values are used as indexes here, so the loop covers every value from 0
                // up to the largest enum value.
                for (int i = 0; i < CountPrintObjects.Length; i++)
                {
                    foreach (CheckBox tmpChk in listChkCat)
                    {
                        if ((int)(Category)tmpChk.Tag == i)
                        {
                            // Math.Round with AwayFromZero turns a half page into a whole one.
                            // With 2 per page, 3 objects give 1.5, which becomes 2 pages, and 1
                            // object gives 0.5, which becomes 1 page. A category is counted once
                            // for each checked box that carries its tag.
                            if (tmpChk.Checked)
                                _iMaxPageNumber += (int)Math.Round(1.0 * CountPrintObjects[i] / noOfCtrPerPage, MidpointRounding.AwayFromZero);
                        }
                    }
                }
                // Adds the cover sheet, so with nothing checked the count is 1.
                _iMaxPageNumber += 1;

                return _iMaxPageNumber;
            }
        }
        internal bool FitToPaper
        {
            get { return fitToPaper; }
            set { fitToPaper = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Sizes both per-category arrays so that every Category value cast to int is a valid
        /// index.
        /// </summary>
        public Print()
        {
            int iTmpMax = 0;
            foreach (Category _tmp in Enum.GetValues(typeof(Category)))
            {
                if ((int)_tmp > iTmpMax)
                {
                    iTmpMax = (int)_tmp;
                }
            }
            // If the largest Category value were 10, the arrays would get 11 slots (0 to 10).
            iTmpMax++;
            this.countPrintObjects = new int[iTmpMax];
            this.usePrintObjects = new bool[iTmpMax];
        }
        #endregion

        #region Print Event
        /// <summary>
        /// Runs once at the start of each print or preview job. It keeps the document for later
        /// use, sets the margins, and rebuilds the work queue from CtrList. CtrList must already be
        /// set by BeginPrint, because the loop below iterates it.
        /// </summary>
        internal void printDocument_BeginPrint(object sender, NewPrintEventArgs e)
        {
            pageNumber = 1;
            this.printDocument = e.Document;
            // Set before any page is drawn, so the whole job knows whether it is a preview.
            this.printToPreview = e.PrintAction == PrintAction.PrintToPreview;

            // When fitting to paper, the printer's own default margins are used unchanged.
            // Otherwise fixed margins are set, with a wider left side.
            if (FitToPaper)
            {
                this.printDocument.DefaultPageSettings.Margins = this.printDocument.PrinterSettings.DefaultPageSettings.Margins;

            }
            else
            {
                // Margins are in hundredths of an inch. Left becomes (int)(39 * 2.5) = 97, and
                // top, right and bottom become 39. The wider left margin holds the rotated logo
                // and the tick marks that printLayout draws.
                int mrg = 39;
                this.printDocument.DefaultPageSettings.Margins.Left = (int)(mrg * 2.5);
                this.printDocument.DefaultPageSettings.Margins.Top = mrg;
                this.printDocument.DefaultPageSettings.Margins.Right = mrg;
                this.printDocument.DefaultPageSettings.Margins.Bottom = mrg;
            }

            // A fresh list is built for every job, so a preview followed by a print each start
            // with the full set of objects.
            tempCtrListForPrint = new List<PrintObjects>();

            foreach (PrintObjects tmp in CtrList)
            {
                // An object is added once for each checked checkbox whose tag equals its category.
                // With two such boxes, it would be queued and printed twice.
                for (int i = 0; i < listChkCat.Count; i++)
                {
                    if (listChkCat[i].Checked && (Category)listChkCat[i].Tag == tmp.Cat)
                    {
                        tempCtrListForPrint.Add(tmp);
                    }
                }
            }

            // Page numbering restarts at 1 for each job, so the first page of every job is the
            // cover.
            startPageNumber = 1;
            pageNumber = startPageNumber;
        }

        /// <summary>
        /// Draws a single page. It first picks the earliest category, in enum order, that still has
        /// objects in the work queue. Page 1 gets the cover sheet. Any later page gets the frame
        /// and header for that category, followed by up to noOfCtrPerPage of its objects, which are
        /// then dequeued. A page therefore never mixes categories, and each category's pages follow
        /// one another.
        /// </summary>
        internal void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            double _positionHeight;
            int anzahl;
            Graphics g;
            Category tmpCategory;
            bool foundCat;

            // This value only sets the lower edge of the headline band for printLayout. The
            // objects start at a fixed position assigned further down.
            _positionHeight = e.MarginBounds.Top + 47.24409448818898;
            anzahl = noOfCtrPerPage;
            g = e.Graphics;

            tmpCategory = Category.Dresser;
            foundCat = false;

            // The outer loop runs in enum declaration order, so categories print in that order,
            // whatever the order of the checkboxes or of the object list.
            foreach (Category _tmp in Enum.GetValues(typeof(Category)))
            {
                foreach (PrintObjects tmpPrint in tempCtrListForPrint)
                {
                    if (tmpPrint.Cat == _tmp)
                    {
                        tmpCategory = _tmp;
                        foundCat = true;
                        break;
                    }
                }
                if (foundCat)
                    break;
            }

            // With an empty queue the method returns before drawing anything, and HasMorePages
            // keeps its default of false, so the job ends on this page. This also holds on page 1
            // when no checked category has objects.
            if (!foundCat)
                return;

            #region GDI

            //fonts
            Font fileNameFont = new Font("Arial", 12);
            Font numberFont = new Font("Arial", 10);
            Font pageNumberFont = new Font("Arial", 8);

            #endregion

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // For printer graphics, Display units are hundredths of an inch, the same unit as
            // MarginBounds and PageBounds. That is why the margin rectangles can be used directly
            // as drawing coordinates.
            g.PageUnit = GraphicsUnit.Display;

            // The cover page takes nothing from the queue, so the category found above is printed
            // on page 2.
            if (pageNumber == 1)
            {
                printCoverSheet(g, e);
            }
            else
            {
                // This gives labels such as "3 / 7", where MaxPageNumber is recomputed from the
                // checkboxes each time.
                string strPages = pageNumber.ToString() + " / " + MaxPageNumber.ToString();

                // Chooses the localized headline and the file name for the category of this page.
                switch (tmpCategory)
                {
                    case Category.Workpiece:
                        printLayout(g, languageFile.chk_Workpiece, languageFile.FilePart, strPages, e, _positionHeight);
                        break;

                    case Category.Gearing:
                        printLayout(g, languageFile.chk_Gearing, languageFile.FileGearing, strPages, e, _positionHeight);
                        break;

                    case Category.Dresser:
                        printLayout(g, languageFile.chk_Dresser, languageFile.FileDDG, strPages, e, _positionHeight);
                        break;

                    case Category.VSP:
                        printLayout(g, languageFile.chk_VSP, languageFile.FileVSD, strPages, e, _positionHeight);
                        break;

                    case Category.HeadDresser:
                        printLayout(g, languageFile.chk_HeadDresser, languageFile.FileDDR, strPages, e, _positionHeight);
                        break;

                    case Category.Honingring:
                        printLayout(g, languageFile.chk_Honingring, languageFile.FileHoningWheel, strPages, e, _positionHeight);
                        break;

                    case Category.Meassuring:
                        printLayout(g, languageFile.chk_Measuring, languageFile.FileMeasure, strPages, e, _positionHeight);
                        break;

                    case Category.Loading:
                        printLayout(g, languageFile.chk_Loading, languageFile.FileLoading, strPages, e, _positionHeight);
                        break;

                    case Category.Skv:
                        printLayout(g, languageFile.chk_Skv, languageFile.FileSkv, strPages, e, _positionHeight);
                        break;

                    case Category.Grd:
                        printLayout(g, languageFile.chk_Grd, languageFile.FileGrd, strPages, e, _positionHeight);
                        break;

                    case Category.VarioChamfering:
                        printLayout(g, languageFile.chk_VarCham, languageFile.FileVarCham, strPages, e, _positionHeight);
                        break;
                }

                // Content starts at a fixed vertical position of 95, not at the headline offset
                // computed above.
                _positionHeight = 95.0;

                int count = 0;
                List<PrintObjects> pobj_del = new List<PrintObjects>();
                // Scans the queue in order, taking only objects of this page's category, until
                // noOfCtrPerPage of them have been drawn.
                foreach (PrintObjects tmpPrint in tempCtrListForPrint)
                {
                    if (tmpPrint.Cat == tmpCategory)
                    {
                        // Scales the object to the frame width less 5 units on each side. With a
                        // margin width of 710 and a control 350 wide, the factor is 700 / 350 =
                        // 2.0, so a height of 200 takes 400 units of page space.
                        var _scaleFactor = (e.MarginBounds.Width - 10f) / (tmpPrint.Ctr != null ? tmpPrint.Ctr.Width : tmpPrint.Img.Width);
                        var _actualHeight = tmpPrint.Ctr != null ? tmpPrint.Ctr.Height * _scaleFactor : tmpPrint.Img.Height * _scaleFactor;

                        // An object holds either an image or a control. Images are stretched to
                        // the scaled size and boxed with a 1-unit frame.
                        if (tmpPrint.Ctr == null && tmpPrint.Img != null)
                        {
                            g.DrawImage(tmpPrint.Img, e.MarginBounds.Left + 5, (int)_positionHeight, e.MarginBounds.Width - 10, _actualHeight);
                            g.DrawRectangle(new Pen(Color.Black, 1), e.MarginBounds.Left, (int)_positionHeight, e.MarginBounds.Width, _actualHeight);
                        }
                        else if (tmpPrint.Ctr != null && tmpPrint.Img == null)
                        {
                            if (tmpPrint.Ctr.GetType() == typeof(TabPage)) // only print Tab if it is shown
                            {
                                TabPage _tab = (TabPage)tmpPrint.Ctr;
                                if (_tab.Parent.GetType() == typeof(TabControl))
                                {
                                    ((TabControl)_tab.Parent).SelectedTab = _tab;
                                }
                            }
                            // The control is drawn with a factor of 1 and the frame width as its
                            // width limit. The vertical step below still uses the scaled height.
                            printForm(g, tmpPrint.Ctr, e.MarginBounds.Left + 5, (int)_positionHeight, 1, e.MarginBounds.Width - 10);
                        }

                        // The next object starts 90 units below the scaled bottom of this one.
                        // With the example above, it starts at 95 + 400 + 90 = 585.
                        _positionHeight += _actualHeight + 90;

                        pobj_del.Add(tmpPrint);
                        count++;
                    }
                    // This check sits outside the category test, so the scan stops as soon as the
                    // page is full.
                    if (count == anzahl)
                        break;
                }

                // Removal happens after the scan because removing items from a List inside its own
                // foreach throws an InvalidOperationException.
                foreach (PrintObjects tmpRemove in pobj_del)
                {
                    tempCtrListForPrint.Remove(tmpRemove);
                }
            }
            pageNumber++;
            // Pages continue while the counter has not passed MaxPageNumber. When the queue
            // empties first, the next call returns early and that ends the job.
            e.HasMorePages = (pageNumber <= MaxPageNumber && CtrList.Count > 0);
            fileNameFont.Dispose();
            numberFont.Dispose();
            pageNumberFont.Dispose();
        }

        internal void printDocument_EndPrint(object sender, PrintEventArgs e)
        {
        }
        #endregion

        #region Print Layout
        /// <summary>
        /// Draws the cover page in page coordinates, including the margins. From top to bottom it
        /// holds: a logo, the company line, a large headline, centered label/value pairs, the file
        /// names of the checked categories, and a machine picture above a full-width footer image.
        /// Every bitmap and font it creates is disposed at the end.
        /// </summary>
        private void printCoverSheet(Graphics g, PrintPageEventArgs e)
        {
            Image dorlarioBig = new Bitmap(Resources.DorlarioBig);
            Image machine = new Bitmap(Resources.Machine);
            // The footer image is scaled to the page width with its aspect ratio kept, using
            // integer arithmetic. A page 850 wide and an image of 1700x400 give 850 * 400 / 1700 =
            // 200 in height.
            Image root = new Bitmap(Resources.Root, new Size(e.PageBounds.Width, (int)(e.PageBounds.Width * Resources.Root.Height / Resources.Root.Width)));

            Font titleFont = new Font("Arial", 8, FontStyle.Bold);
            Font boldFont = new Font("Arial", 12, FontStyle.Bold);
            Font headlineFont = new Font("Arial", 30, FontStyle.Bold);
            Font smallFont = new Font("Arial", 6.25f);

            int pos_Y = 0;
            var center = e.PageBounds.Width * 0.5f;

            // pos_Y moves down after each element, so each element's height decides where the next
            // one begins.
            g.DrawImage(dorlarioBig, center - dorlarioBig.Width * 0.5f, pos_Y);
            g.DrawImage(root, 0, e.PageBounds.Height - root.Height);
            string titleSmall = languageFile.AppVersion;
            // The version string is right- and bottom-aligned, 15 units in from the corner of the
            // page.
            g.DrawString(titleSmall, smallFont, Brushes.Black, e.PageBounds.Width - g.MeasureString(titleSmall, smallFont).Width - 15, e.PageBounds.Height - g.MeasureString(titleSmall, smallFont).Height - 15);
            pos_Y += dorlarioBig.Height + 10;

            string titleBold = languageFile.Company;
            g.DrawString(titleBold, titleFont, Brushes.Black, center - g.MeasureString(titleBold, titleFont).Width * 0.5f, pos_Y);
            pos_Y += (int)g.MeasureString(titleBold, titleFont).Height + 40;

            titleBold = languageFile.Paramter;
            g.DrawString(titleBold, headlineFont, Brushes.Black, center - g.MeasureString(titleBold, headlineFont).Width * 0.5f, pos_Y);
            pos_Y += (int)g.MeasureString(titleBold, headlineFont).Height + 40;

            // In each pair, the label ends 2 units left of the page center and the value begins 2
            // units right of it, so the colon column lines up on the center.
            titleBold = languageFile.sWSTNo + ": ";
            g.DrawString(titleBold, boldFont, Brushes.Black, center - g.MeasureString(titleBold, boldFont).Width - 2, pos_Y);
            titleBold = languageFile.WstNo;
            g.DrawString(titleBold, boldFont, Brushes.Black, center + 2, pos_Y);
            pos_Y += (int)g.MeasureString("A", boldFont).Height + 3;

            // Only the work number pair uses the bold font. The rest of the cover uses the same
            // size in regular style.
            boldFont.Dispose();
            boldFont = new Font("Arial", 12, FontStyle.Regular);
            titleBold = languageFile.sNumberOfTeeth + ": ";
            g.DrawString(titleBold, boldFont, Brushes.Black, center - g.MeasureString(titleBold, boldFont).Width - 2, pos_Y);
            titleBold = languageFile.NumberOfTeeth;
            g.DrawString(titleBold, boldFont, Brushes.Black, center + 2, pos_Y);
            pos_Y += (int)g.MeasureString("A", boldFont).Height;

            titleBold = languageFile.sModul + ": ";
            g.DrawString(titleBold, boldFont, Brushes.Black, center - g.MeasureString(titleBold, boldFont).Width - 2, pos_Y);
            titleBold = languageFile.Modul;
            g.DrawString(titleBold, boldFont, Brushes.Black, center + 2, pos_Y);
            pos_Y += (int)g.MeasureString("A", boldFont).Height;

            titleBold = languageFile.sBeta + ": ";
            g.DrawString(titleBold, boldFont, Brushes.Black, center - g.MeasureString(titleBold, boldFont).Width - 2, pos_Y);
            titleBold = languageFile.Beta;
            g.DrawString(titleBold, boldFont, Brushes.Black, center + 2, pos_Y);
            pos_Y += (int)g.MeasureString("A", boldFont).Height;

            titleBold = languageFile.sDate + ": ";
            g.DrawString(titleBold, boldFont, Brushes.Black, center - g.MeasureString(titleBold, boldFont).Width - 2, pos_Y);
            titleBold = DateTime.Now.ToShortDateString();
            g.DrawString(titleBold, boldFont, Brushes.Black, center + 2, pos_Y);
            // The gap after the date line is measured with the 30-point headline font plus 20,
            // which is larger than the gap between the pairs above it.
            pos_Y += (int)g.MeasureString(titleBold, headlineFont).Height + 20;


            // Lists file names in enum order. A category appears once for each checked box that
            // carries its tag.
            foreach (Category _tmp in Enum.GetValues(typeof(Category)))
            {
                for (int i = 0; i < listChkCat.Count; i++)
                {
                    if (listChkCat[i].Checked && (Category)listChkCat[i].Tag == _tmp)
                    {
                        switch (_tmp)
                        {
                            case Category.Workpiece:
                                titleBold = languageFile.FilePart;
                                break;
                            case Category.Gearing:
                                titleBold = languageFile.FileGearing;
                                break;
                            case Category.Dresser:
                                titleBold = languageFile.FileDDG;
                                break;
                            case Category.HeadDresser:
                                titleBold = languageFile.FileDDR;
                                break;
                            case Category.VSP:
                                titleBold = languageFile.FileVSD;
                                break;
                            case Category.Honingring:
                                titleBold = languageFile.FileHoningWheel;
                                break;
                            case Category.Meassuring:
                                titleBold = languageFile.FileMeasure;
                                break;
                            case Category.Loading:
                                titleBold = languageFile.FileLoading;
                                break;
                            case Category.Skv:
                                titleBold = languageFile.FileSkv;
                                break;
                            case Category.Grd:
                                titleBold = languageFile.FileGrd;
                                break;
                            case Category.VarioChamfering:
                                titleBold = languageFile.FileVarCham;
                                break;
                        }

                        g.DrawString(titleBold, boldFont, Brushes.Black, center - g.MeasureString(titleBold, boldFont).Width * 0.5f, pos_Y);
                        pos_Y += (int)g.MeasureString(titleBold, boldFont).Height + 3;
                    }
                }
            }

            // The machine picture sits with its bottom edge 65% of the footer image's height above
            // the page bottom, so it overlaps the top part of the footer.
            g.DrawImage(machine, center - machine.Width * 0.5f, e.PageBounds.Height - (int)(root.Height * 0.65) - machine.Height);
            dorlarioBig.Dispose();
            machine.Dispose();
            root.Dispose();
            titleFont.Dispose();
            boldFont.Dispose();
            headlineFont.Dispose();
            smallFont.Dispose();
        }

        private void printLayout(Graphics g, string _sÜberschrift, string _sFileName, string _sPages, PrintPageEventArgs e, double _positionTop)
        {
            Font _Font = new Font("Arial", 10);
            Font _headlineFont = new Font("Arial", 24);
            Pen pen = new Pen(Color.Black, 2);
            Pen penSmall = new Pen(Color.Black, 1);
            Image img = new Bitmap(Resources.Dorlario);
            // After translating to the bottom-left corner of the frame, less 55% of the logo
            // width, and rotating by -90 degrees, the x axis points up the page. The logo and its
            // text therefore read upward along the left margin.
            g.TranslateTransform(e.MarginBounds.Left - (int)(img.Width * 0.55), e.MarginBounds.Bottom);
            g.RotateTransform(-90);
            g.DrawImage(img, 0, 0, img.Width * 0.55f, img.Height * 0.55f);
            Font smallFont = new Font("Arial", 6.25f);
            g.DrawString(string.Format("Copyright {0}, Example Gear Systems Ltd", DateTime.Now.Year), smallFont, Brushes.Black, ((img.Width + 180) * 0.25f), ((img.Height + 65) * 0.25f));
            g.DrawString(languageFile.Company, smallFont, Brushes.Black, 0.25f * ((img.Width + 180)), 0.25f * ((img.Height + 105)));
            // Resetting the transform is required before the frame is drawn. Without it,
            // everything drawn afterwards, on this page and in printForm, would be rotated.
            g.ResetTransform();
            g.DrawRectangle(pen, e.MarginBounds);
            // These three short horizontal strokes lie at half the page height, 5 to 30 units left
            // of the frame, spaced 10 units apart.
            g.DrawLine(penSmall, e.MarginBounds.Left - 5, (float)(e.PageBounds.Bottom * 0.5), e.MarginBounds.Left - 10, (float)(e.PageBounds.Bottom * 0.5));
            g.DrawLine(penSmall, e.MarginBounds.Left - 15, (float)(e.PageBounds.Bottom * 0.5), e.MarginBounds.Left - 20, (float)(e.PageBounds.Bottom * 0.5));
            g.DrawLine(penSmall, e.MarginBounds.Left - 25, (float)(e.PageBounds.Bottom * 0.5), e.MarginBounds.Left - 30, (float)(e.PageBounds.Bottom * 0.5));

            SizeF textSize = g.MeasureString(_sÜberschrift, _headlineFont);
            // The headline is centered horizontally in the frame and vertically between the frame
            // top and _positionTop. With a top of 39 and _positionTop at 86.24, its center lies at
            // 62.62.
            g.DrawString(_sÜberschrift, _headlineFont, Brushes.Black, (float)((e.MarginBounds.Right - e.MarginBounds.Left) * 0.5 + e.MarginBounds.Left - (textSize.Width * 0.5f)), (float)(((_positionTop - e.MarginBounds.Top) * 0.5) + e.MarginBounds.Top - textSize.Height * 0.5f));

            textSize = g.MeasureString(_sFileName, _Font);
            // The file name is right-aligned on the inner bottom edge of the frame.
            g.DrawString(_sFileName, _Font, Brushes.Black, e.MarginBounds.Right - textSize.Width, e.MarginBounds.Bottom - textSize.Height);

            textSize = g.MeasureString(_sPages, _Font);
            // The page label is centred within the frame.
            g.DrawString(_sPages, _Font, Brushes.Black, (e.MarginBounds.Right + e.MarginBounds.Left - textSize.Width) * 0.5f, e.MarginBounds.Bottom - textSize.Height);
            smallFont.Dispose();
            _Font.Dispose();
            _headlineFont.Dispose();
            pen.Dispose();
            penSmall.Dispose();
            img.Dispose();
        }

        #endregion

        #region Print Controls
        /// <summary>
        /// Captures a control as a bitmap of its own size. The bitmap takes its resolution from the
        /// control's screen Graphics, and DrawToBitmap paints the control into it.
        /// </summary>
        private Bitmap GetBitmap(Control Ctrl)
        {
            Graphics g;
            Bitmap bmp;
            g = Ctrl.CreateGraphics();
            bmp = new Bitmap(Ctrl.Width, Ctrl.Height, g);
            Ctrl.DrawToBitmap(bmp, new Rectangle(0, 0, Ctrl.Width, Ctrl.Height));
            return bmp;
        }

        /// <summary>
        /// Redraws the visible children of a control onto the page from their properties, without
        /// taking a screenshot. x and y give the page position of the parent's client origin, and
        /// each child is placed at its Left and Top offset from it. Every call in this file passes
        /// f as 1 or passes it on unchanged. width limits the size of split containers, user
        /// controls and grids, and containers recurse with their own origin.
        /// </summary>
        private void printForm(Graphics g, Control control, int x, int y, float f, float width)
        {
            float _positionLeft = 0.0f;

            foreach (Control _ctrControl in control.Controls)
            {
                // A hidden control is skipped together with all of its children.
                if (!_ctrControl.Visible)
                    continue;

                // Dispatch is by the short class name, the text after the last dot. A derived
                // control with its own class name therefore does not match its base case and ends
                // up in the default branch.
                string type = _ctrControl.GetType().ToString().Substring(_ctrControl.GetType().ToString().LastIndexOf(".") + 1);
                switch (type)
                {
                    case "Label":
                        Label _lblLabel = (Label)_ctrControl;
                        g.FillRectangle(new SolidBrush(_ctrControl.BackColor), x + _lblLabel.Left * f, y + _lblLabel.Top * f, _lblLabel.Width * f, _lblLabel.Height * f);
                        // Left, center and right text alignment come from the three rows of
                        // ContentAlignment. With Left 10, width 100 and centered text 40 wide, the
                        // text starts at x + 10 + 50 - 20 = x + 40.
                        if (_lblLabel.TextAlign == ContentAlignment.BottomLeft || _lblLabel.TextAlign == ContentAlignment.MiddleLeft || _lblLabel.TextAlign == ContentAlignment.TopLeft)
                        {
                            _positionLeft = x + _lblLabel.Left;
                        }
                        else if (_lblLabel.TextAlign == ContentAlignment.BottomCenter || _lblLabel.TextAlign == ContentAlignment.MiddleCenter || _lblLabel.TextAlign == ContentAlignment.TopCenter)
                        {
                            _positionLeft = x + _lblLabel.Left + (_lblLabel.Width / 2.0f) - (g.MeasureString(_lblLabel.Text, _lblLabel.Font).Width / 2.0f);
                        }
                        else
                        {
                            _positionLeft = x + _lblLabel.Left + _lblLabel.Width - g.MeasureString(_lblLabel.Text, _lblLabel.Font).Width;
                        }
                        // The text is centered vertically by taking half the height of one line of
                        // the font, measured on "a", away from the label's midline. Label.Height /
                        // 2 uses integer division.
                        g.DrawString(_lblLabel.Text, _lblLabel.Font, new SolidBrush(_lblLabel.ForeColor), _positionLeft, y + _lblLabel.Top + _lblLabel.Height / 2
                            - (g.MeasureString("a", _lblLabel.Font).Height / 2), new StringFormat());

                        break;
                    case "Button":
                        Button _btnButton = (Button)_ctrControl;
                        StringFormat sf = new StringFormat();
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Center;
                        sf.Trimming = StringTrimming.EllipsisCharacter;

                        // Drawn as a raised button face, with the caption centered in both
                        // directions and trimmed with an ellipsis when it is too wide.
                        ControlPaint.DrawButton(g, x + (int)(_btnButton.Left * f), y + (int)(_btnButton.Top * f), (int)(_btnButton.Width * f),
                            (int)(_btnButton.Height * f), ButtonState.Normal);
                        g.DrawString(_btnButton.Text, _btnButton.Font, new SolidBrush(_btnButton.ForeColor), new Rectangle(x + (int)(_btnButton.Left * f), y + (int)(_btnButton.Top * f), (int)(_btnButton.Width * f), (int)(_btnButton.Height * f)), sf);
                        break;
                    // Only the text is reproduced, drawn left-aligned as if it were one line,
                    // inside a 2-unit black border with the back color filling the inside.
                    case "RichTextBox":
                        RichTextBox _rtbTextbox = (RichTextBox)_ctrControl;
                        g.DrawRectangle(new Pen(Color.Black, 2), x + _rtbTextbox.Left, y + _rtbTextbox.Top, _rtbTextbox.Width, _rtbTextbox.Height);
                        g.FillRectangle(new SolidBrush(_ctrControl.BackColor), x + _rtbTextbox.Left + 1, y + _rtbTextbox.Top + 1, _rtbTextbox.Width - 2, _rtbTextbox.Height - 2);
                        g.DrawString(_rtbTextbox.Text, _rtbTextbox.Font, new SolidBrush(_rtbTextbox.ForeColor), x + _rtbTextbox.Left, y + _rtbTextbox.Top + (_rtbTextbox.Height / 2) - (g.MeasureString("a", _rtbTextbox.Font).Height / 2), new StringFormat());
                        break;
                    case "newTextBox":
                    case "TextBox":
                        TextBox _tbTextBox = (TextBox)_ctrControl;
                        // The Pushed button state gives the box a sunken border. The fill then
                        // covers its inside, 1 unit in from the edge.
                        ControlPaint.DrawButton(g, x + (int)(_tbTextBox.Left * f), y + (int)(_tbTextBox.Top * f), (int)(_tbTextBox.Width * f),
                            (int)(_tbTextBox.Height * f), ButtonState.Pushed);
                        g.FillRectangle(new SolidBrush(_ctrControl.BackColor), x + _tbTextBox.Left + 1, y + _tbTextBox.Top + 1, _tbTextBox.Width - 1, _tbTextBox.Height - 2);
                        if (_tbTextBox.TextAlign == HorizontalAlignment.Left)
                        {
                            _positionLeft = x + _tbTextBox.Left;
                        }
                        else if (_tbTextBox.TextAlign == HorizontalAlignment.Center)
                        {
                            _positionLeft = x + _tbTextBox.Left + (_tbTextBox.Width / 2f) - (g.MeasureString(_tbTextBox.Text, _tbTextBox.Font).Width / 2);
                        }
                        else
                        {
                            _positionLeft = x + _tbTextBox.Left + _tbTextBox.Width - g.MeasureString(_tbTextBox.Text, _tbTextBox.Font).Width;
                        }
                        g.DrawString(_tbTextBox.Text, _tbTextBox.Font, new SolidBrush(_tbTextBox.ForeColor), _positionLeft, y + _tbTextBox.Top + _tbTextBox.Height / 2 - (g.MeasureString("a", _tbTextBox.Font).Height / 2), new StringFormat());

                        break;
                    case "CheckBox":
                        CheckBox _chkCheckbox = (CheckBox)_ctrControl;
                        if (_chkCheckbox.Checked)
                        {
                            // A checked box is sized from the font's line height, while an
                            // unchecked box is sized from the control's height.
                            ControlPaint.DrawCheckBox(g, x + (int)(f * _chkCheckbox.Left), y + (int)(f * _chkCheckbox.Top), (int)(f * g.MeasureString("A", _chkCheckbox.Font).Height), (int)(f * g.MeasureString("A", _chkCheckbox.Font).Height), ButtonState.Checked);
                        }
                        else
                        {
                            ControlPaint.DrawCheckBox(g, x + (int)(f * _chkCheckbox.Left), y + (int)(f * _chkCheckbox.Top), (int)(f * _chkCheckbox.Height), (int)(f * _chkCheckbox.Height), ButtonState.Normal);
                        }
                        if (_chkCheckbox.TextAlign == ContentAlignment.BottomLeft || _chkCheckbox.TextAlign == ContentAlignment.MiddleLeft || _chkCheckbox.TextAlign == ContentAlignment.TopLeft)
                        {
                            // Left-aligned text starts one line height plus 2 to the right of the
                            // control's left edge, which leaves room for the square drawn above.
                            _positionLeft = x + _chkCheckbox.Left + g.MeasureString("A", _chkCheckbox.Font).Height + 2;
                        }
                        else if (_chkCheckbox.TextAlign == ContentAlignment.BottomCenter || _chkCheckbox.TextAlign == ContentAlignment.MiddleCenter || _chkCheckbox.TextAlign == ContentAlignment.TopCenter)
                        {
                            _positionLeft = x + _chkCheckbox.Left + (_chkCheckbox.Width / 2.0f) - (g.MeasureString(_chkCheckbox.Text, _chkCheckbox.Font).Width / 2.0f);
                        }
                        else
                        {
                            _positionLeft = x + _chkCheckbox.Left + _chkCheckbox.Width - g.MeasureString(_chkCheckbox.Text, _chkCheckbox.Font).Width;
                        }
                        // The text is aligned to the top of the control, not centered vertically
                        // like labels and text boxes.
                        g.DrawString(_chkCheckbox.Text, _chkCheckbox.Font, new SolidBrush(_chkCheckbox.ForeColor), _positionLeft, y + _chkCheckbox.Top * f, new StringFormat());
                        break;
                    // This control draws itself into the given rectangle through its own
                    // DrawControl method.
                    case "PanelAnalogValues":
                        PanelAnalogValues _pavPanel = (PanelAnalogValues)_ctrControl;
                        _pavPanel.DrawControl(g,
                            x + (int)(f * _pavPanel.Left),
                            y + (int)(f * _pavPanel.Top),
                            (int)(f * _pavPanel.Width),
                            (int)(f * _pavPanel.Height));
                        break;
                    // Prints only Panel1, stretched to the available width, and changes the live
                    // control to do so. Panel2 is uncollapsed, and the splitter is moved to width
                    // so that Panel1 fills the row. Afterwards the splitter distance and the
                    // collapsed state are restored in reverse order.
                    case "SplitContainer":
                        SplitContainer _scoSplitcontainer = (SplitContainer)_ctrControl;
                        bool _panel2Collapsed = _scoSplitcontainer.Panel2Collapsed;
                        int _splitterDistance = _scoSplitcontainer.SplitterDistance;
                        _scoSplitcontainer.Panel2Collapsed = false;
                        _scoSplitcontainer.SplitterDistance = (int)width;
                        _positionLeft = x + (System.Math.Abs(width - _scoSplitcontainer.Panel1.Width) * 0.5f);
                        // The child panel is drawn at the caller's x without adding the
                        // container's Left offset. Only its Top offset is applied.
                        printForm(g, _scoSplitcontainer.Panel1, x, y + (int)(f * _scoSplitcontainer.Top), f, _scoSplitcontainer.Panel1.Width);
                        g.DrawRectangle(new Pen(Color.Black, 2), x + (f * _scoSplitcontainer.Panel1.Left), y + (f * _scoSplitcontainer.Panel1.Top), f * _scoSplitcontainer.Panel1.Width, f * _scoSplitcontainer.Panel1.Height);
                        _scoSplitcontainer.SplitterDistance = _splitterDistance;
                        _scoSplitcontainer.Panel2Collapsed = _panel2Collapsed;
                        break;
                    case "RadioButton":
                        RadioButton _rdbRadiobutton = (RadioButton)_ctrControl;
                        if (_rdbRadiobutton.Checked)
                        {
                            ControlPaint.DrawRadioButton(g, x + (int)(f * _rdbRadiobutton.Left), y + (int)(f * _rdbRadiobutton.Top), (int)(f * g.MeasureString("A", _rdbRadiobutton.Font).Height), (int)(f * g.MeasureString("A", _rdbRadiobutton.Font).Height), ButtonState.Checked);
                        }
                        else
                        {
                            ControlPaint.DrawRadioButton(g, x + (int)(f * _rdbRadiobutton.Left), y + (int)(f * _rdbRadiobutton.Top), (int)(f * _rdbRadiobutton.Height), (int)(f * _rdbRadiobutton.Height), ButtonState.Normal);
                        }
                        if (_rdbRadiobutton.TextAlign == ContentAlignment.BottomLeft || _rdbRadiobutton.TextAlign == ContentAlignment.MiddleLeft || _rdbRadiobutton.TextAlign == ContentAlignment.TopLeft)
                        {
                            _positionLeft = x + _rdbRadiobutton.Left + g.MeasureString("A", _rdbRadiobutton.Font).Height + 2;
                        }
                        else if (_rdbRadiobutton.TextAlign == ContentAlignment.BottomCenter || _rdbRadiobutton.TextAlign == ContentAlignment.MiddleCenter || _rdbRadiobutton.TextAlign == ContentAlignment.TopCenter)
                        {
                            _positionLeft = x + _rdbRadiobutton.Left + (_rdbRadiobutton.Width / 2.0f) - (g.MeasureString(_rdbRadiobutton.Text, _rdbRadiobutton.Font).Width / 2.0f);
                        }
                        else
                        {
                            _positionLeft = x + _rdbRadiobutton.Left + _rdbRadiobutton.Width - g.MeasureString(_rdbRadiobutton.Text, _rdbRadiobutton.Font).Width;
                        }
                        g.DrawString(_rdbRadiobutton.Text, _rdbRadiobutton.Font, new SolidBrush(_rdbRadiobutton.ForeColor), _positionLeft, y + _rdbRadiobutton.Top * f, new StringFormat());
                        break;
                    // A group box gets a 1-unit frame and its caption in bold at the top-left
                    // corner. Its children are then drawn relative to the box's origin.
                    case "GroupBox":
                        g.DrawRectangle(new Pen(Color.Black, 1), x + (f * _ctrControl.Left), y + (f * _ctrControl.Top), f * _ctrControl.Width, f * _ctrControl.Height);
                        g.DrawString(_ctrControl.Text, new Font(_ctrControl.Font.FontFamily, _ctrControl.Font.Size, FontStyle.Bold), new SolidBrush(_ctrControl.ForeColor), x + (f * _ctrControl.Left), y + (f * _ctrControl.Top));
                        printForm(g, _ctrControl, x + (int)(f * _ctrControl.Left), y + (int)(f * _ctrControl.Top), f, width);
                        break;
                    // Plain containers are drawn through their children. TabPage and Panel are not
                    // filled with their back color here.
                    case "Panel":
                    case "TabPage":
                    case "SplitterPanel":
                    case "TableLayoutPanel":
                    case "newButton":
                    case "FlowLayoutPanel":
                        if (type != "TabPage" && type != "Panel")
                        {
                            g.FillRectangle(new SolidBrush(_ctrControl.BackColor), x + (f * _ctrControl.Left), y + (f * _ctrControl.Top), f * _ctrControl.Width, f * _ctrControl.Height);
                        }
                        printForm(g, _ctrControl, x + (int)(f * _ctrControl.Left), y + (int)(f * _ctrControl.Top), f, width);
                        if (type == "SplitterPanel")
                        {
                            // Split panels get a 2-unit frame that lies 1 unit outside their
                            // bounds on every side.
                            g.DrawRectangle(new Pen(Color.Black, 2), x + (f * _ctrControl.Left) - 1, y + (f * _ctrControl.Top) - 1, f * _ctrControl.Width + 2, f * _ctrControl.Height + 2);
                        }
                        // A Panel is also captured with DrawToBitmap after its children have been
                        // drawn. The bitmap, enlarged by 1 unit on each side, is drawn over the
                        // area where those children were just printed.
                        if (type == "Panel")
                        {
                            _ctrControl.Invalidate();
                            System.Windows.Forms.Panel _Panel = _ctrControl as System.Windows.Forms.Panel;
                            Bitmap bmp = new Bitmap(_Panel.Width, _Panel.Height); // create new bitmap var with control size
                            _Panel.DrawToBitmap(bmp, new Rectangle(0, 0, _Panel.Width, _Panel.Height));
                            g.DrawImage(bmp, x + (f * _ctrControl.Left) - 1, y + (f * _ctrControl.Top) - 1, f * _ctrControl.Width + 2, f * _ctrControl.Height + 2);
                        }
                        break;
                    case "LabeledNewTextBox":
                    case "LabeledCheckBox":
                    case "LabeledComboBox":
                    case "LabeledControl":
                    case "LabeledRadioButton":
                    case "LabeledTextBox":
                        // The back color is filled once for the whole composite control. Inner
                        // Panels of the live control are then set to transparent before the
                        // recursion draws them, and this change is not reverted.
                        g.FillRectangle(new SolidBrush(_ctrControl.BackColor), x + (f * _ctrControl.Left), y + (f * _ctrControl.Top), f * _ctrControl.Width, f * _ctrControl.Height);
                        foreach (Control _tmpControlInsideLabeled in _ctrControl.Controls)
                        {
                            if (_tmpControlInsideLabeled is System.Windows.Forms.Panel)
                            {
                                (_tmpControlInsideLabeled as System.Windows.Forms.Panel).BackColor = Color.Transparent;
                            }
                        }
                        printForm(g, _ctrControl, x + (int)(f * _ctrControl.Left), y + (int)(f * _ctrControl.Top), f, width);
                        break;
                    case "DataGridView":
                        printDGV(g, _ctrControl as DataGridView, x + (int)(f * _ctrControl.Left), y + (int)(f * _ctrControl.Top), f, width);
                        break;
                    // Among all other types, only UserControls are drawn. A wider one is narrowed
                    // to width while it is printed and then restored to its original width, while
                    // any other type is left out.
                    default:
                        if (_ctrControl is System.Windows.Forms.UserControl)
                        {
                            var _initialWidth = _ctrControl.Width;
                            if (_ctrControl.Width > width)
                            {
                                _ctrControl.Width = (int)width;
                            }
                            g.FillRectangle(new SolidBrush(_ctrControl.BackColor), x + (f * _ctrControl.Left), y + (f * _ctrControl.Top), f * _ctrControl.Width, f * _ctrControl.Height);
                            printForm(g, _ctrControl, x + (int)(f * _ctrControl.Left), y + (int)(f * _ctrControl.Top), f, width);
                            if (_ctrControl.Width != _initialWidth)
                                _ctrControl.Width = _initialWidth;
                        }
                        break;
                }
            }
            return;
        }
        /// <summary>
        /// Prints a grid as a table starting at (x, y). Visible columns are scaled to fill width, a
        /// gray header row is drawn once, and then every row follows with cells drawn according to
        /// their column type. The table grows downward with the row count and is not split across
        /// pages.
        /// </summary>
        private void printDGV(Graphics g, DataGridView dgv, int x, int y, float f, float width)
        {
            if (dgv == null)
                return;
            int _width;

            int TopPos = y;
            int LeftPos = x;

            int HeadHeight = 0;
            int CellHeight = 0;
            ArrayList CellsLeft = new ArrayList();
            ArrayList ColumnWidth = new ArrayList();
            ArrayList CellTypes = new ArrayList();
            bool _bResize = true;
            // The sum of the visible column widths is the base for proportional scaling. The
            // division below runs only for visible columns, so it is not reached when no column is
            // visible.
            int _iWidthDGV = 0;
            foreach (DataGridViewColumn _dc in dgv.Columns)
            {
                if (_dc.Visible)
                    _iWidthDGV += _dc.Width;
            }

            foreach (DataGridViewColumn c in dgv.Columns) //gets the columnwidth and stores the values in the columnwidth arraylist
            {
                if (!c.Visible)
                    continue;

                if (_bResize)
                {
                    // Each column gets a share of width in proportion to its own width, rounded
                    // down. For columns of 100 and 300 with a width of 200, the results are 50 and
                    // 150. Rounding down can leave the table up to one unit per column short of
                    // width.
                    _width = (int)Math.Floor(c.Width * (width / (double)_iWidthDGV));
                }
                else
                {
                    _width = c.Width;
                }
                // This value is overwritten for every column. The header text of the last visible
                // column, wrapped to its own width, plus 11 therefore sets the height of the whole
                // header row.
                HeadHeight = (int)g.MeasureString(c.HeaderText, c.InheritedStyle.Font, _width).Height + 11;
                CellsLeft.Add(LeftPos);
                ColumnWidth.Add(_width);
                CellTypes.Add(c.GetType());
                LeftPos += _width;
            } //end foreach

            //for each row within the datagridview
            int tmpRow = 0;
            int tmpCol = 0;
            bool _bPrintHead = true;
            // The header is drawn with the first row, so a grid without rows prints nothing at
            // all.
            for (tmpRow = 0; tmpRow <= dgv.Rows.Count - 1; tmpRow++)
            {
                DataGridViewRow row = dgv.Rows[tmpRow];
                CellHeight = row.Height;
                if (_bPrintHead)
                {
                    tmpCol = 0;
                    foreach (DataGridViewColumn c in dgv.Columns) //for each column
                    {
                        if (c.Visible)
                        {
                            g.FillRectangle(new SolidBrush(Color.LightGray), new Rectangle((int)CellsLeft[tmpCol], TopPos, (int)ColumnWidth[tmpCol], HeadHeight));
                            g.DrawRectangle(Pens.Black, new Rectangle((int)CellsLeft[tmpCol], TopPos, (int)ColumnWidth[tmpCol], HeadHeight));
                            g.DrawString(c.HeaderText, c.InheritedStyle.Font, new SolidBrush(c.InheritedStyle.ForeColor), new RectangleF((int)CellsLeft[tmpCol], TopPos, (int)ColumnWidth[tmpCol], HeadHeight));
                            tmpCol++;
                        }
                    } //end foreach
                    _bPrintHead = false;
                    TopPos += HeadHeight;
                }

                tmpCol = 0;
                // tmpCol counts only visible cells. Both the cells and the lists built above
                // follow the order of the column collection, so the index of each cell matches its
                // column's position and width.
                foreach (DataGridViewCell d in row.Cells)
                {
                    if (d.OwningColumn.Visible)
                    {
                        // The cell is drawn according to the name of its column type. Any other
                        // column type gets only the cell frame drawn below.
                        if (((Type)CellTypes[tmpCol]).Name == "DataGridViewTextBoxColumn" || ((Type)CellTypes[tmpCol]).Name == "DataGridViewLinkColumn")
                        {
                            g.DrawString(Convert.ToString(d.Value), d.InheritedStyle.Font, new SolidBrush(d.InheritedStyle.ForeColor), new RectangleF((int)CellsLeft[tmpCol], TopPos, (int)ColumnWidth[tmpCol], CellHeight));
                        }
                        else if (((Type)CellTypes[tmpCol]).Name == "DataGridViewButtonColumn")
                        {
                            Button tmpbtn = new Button();
                            tmpbtn.Text = Convert.ToString(d.Value);
                            tmpbtn.Size = new Size((int)ColumnWidth[tmpCol], CellHeight);

                            Bitmap bmpBtn = new Bitmap(tmpbtn.Width, tmpbtn.Height);
                            tmpbtn.DrawToBitmap(bmpBtn, new Rectangle(0, 0, bmpBtn.Width, bmpBtn.Height));
                            g.DrawImage(bmpBtn, new Point((int)CellsLeft[tmpCol], TopPos));
                            bmpBtn.Dispose();
                            tmpbtn.Dispose();

                        }
                        else if (((Type)CellTypes[tmpCol]).Name == "DataGridViewCheckBoxColumn")
                        {
                            // A temporary checkbox is rendered into a white bitmap of the cell's
                            // size and centered in it, and the bitmap is then drawn into the cell.
                            CheckBox tmpcbox = new CheckBox();
                            tmpcbox.Size = new Size(14, 14);
                            // A cell without a bool value, such as the new row's, prints unchecked.
                            tmpcbox.Checked = d.Value is bool && (bool)d.Value;
                            Bitmap bmpChecked = new Bitmap((int)ColumnWidth[tmpCol], CellHeight);
                            using (Graphics gChecked = Graphics.FromImage(bmpChecked))
                                gChecked.FillRectangle(Brushes.White, new Rectangle(0, 0, bmpChecked.Width, bmpChecked.Height));
                            tmpcbox.DrawToBitmap(bmpChecked, new Rectangle((bmpChecked.Width - tmpcbox.Width) / 2, (bmpChecked.Height - tmpcbox.Height) / 2, tmpcbox.Width, tmpcbox.Height));
                            g.DrawImage(bmpChecked, new Point((int)CellsLeft[tmpCol], TopPos));
                            bmpChecked.Dispose();
                            tmpcbox.Dispose();

                        }
                        else if (((Type)CellTypes[tmpCol]).Name == "DataGridViewComboBoxColumn")
                        {
                            // An empty combo box is rendered at cell size, and the cell value is
                            // written over it in a rectangle shifted 1 unit right and narrowed by
                            // 16 units.
                            var tmpCombo = new ComboBox();
                            tmpCombo.Size = new Size((int)ColumnWidth[tmpCol], CellHeight);
                            Bitmap bmpCombobox = new Bitmap(tmpCombo.Width, tmpCombo.Height);
                            tmpCombo.DrawToBitmap(bmpCombobox, new Rectangle(0, 0, bmpCombobox.Width, bmpCombobox.Height));
                            g.DrawImage(bmpCombobox, new Point((int)CellsLeft[tmpCol], TopPos));
                            bmpCombobox.Dispose();
                            tmpCombo.Dispose();
                            g.DrawString(Convert.ToString(d.Value), d.InheritedStyle.Font, new SolidBrush(d.InheritedStyle.ForeColor), new RectangleF((int)CellsLeft[tmpCol] + 1, TopPos, (int)ColumnWidth[tmpCol] - 16, CellHeight));
                        }
                        else if (((Type)CellTypes[tmpCol]).Name == "DataGridViewImageColumn")
                        {

                            // The image is drawn at its natural size, centered in the cell. An
                            // image larger than the cell extends past the cell frame.
                            Rectangle ContentBounds = new Rectangle((int)CellsLeft[tmpCol], TopPos, (int)ColumnWidth[tmpCol], CellHeight);
                            Size imgSize = ((Image)d.FormattedValue).Size;
                            g.DrawImage((Image)d.FormattedValue, new Rectangle((int)CellsLeft[tmpCol] + ((ContentBounds.Width - imgSize.Width) / 2), TopPos + ((ContentBounds.Height - imgSize.Height) / 2), ((Image)d.FormattedValue).Width, ((Image)d.FormattedValue).Height));
                        }
                        // Every visible cell, whatever its type, gets a black frame.
                        g.DrawRectangle(Pens.Black, new Rectangle((int)CellsLeft[tmpCol], TopPos, (int)ColumnWidth[tmpCol], CellHeight));
                        tmpCol++;
                    }
                } //end foreach

                // Rows are stacked using each row's own height, which is not scaled the way the
                // column widths are.
                TopPos += CellHeight;
            }

        }

        #endregion

        #region Print

        /// <summary>
        /// Entry point for a print run. It counts the objects per category, stores the list and the
        /// language strings for the page events, and shows the settings dialog. When the dialog
        /// returns OK, it prints synchronously. printDocument is assigned only in
        /// printDocument_BeginPrint, so that handler must already have run before an OK result
        /// reaches the Print call.
        /// </summary>
        public void BeginPrint(List<PrintObjects> _ctrList, LanguageFiles _languagesFile)
        {

            // The counts are zeroed first, so counts from an earlier run do not add to this one.
            for (int i = 0; i < CountPrintObjects.Length; i++)
                CountPrintObjects[i] = 0;

            CtrList = _ctrList;

            foreach (PrintObjects tmpCat in CtrList)
            {
                // The category value serves as the index, so every category value must lie within
                // the size set by the constructor.
                CountPrintObjects[(int)tmpCat.Cat]++;
            }

            languageFile = _languagesFile;

            // The dialog gets this instance, and the language is applied before the dialog is
            // shown.
            PrintSettings ps = new PrintSettings(this);
            DialogResult res = DialogResult.Cancel;

            ps.ChangeLanguage(_languagesFile);

            // An exception thrown by the dialog is shown in a message box. res stays Cancel in
            // that case, so nothing is printed.
            try
            {
                res = ps.ShowDialog();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString(), "Printer Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (res == DialogResult.OK)
            {
                DateTime Now = DateTime.Now;
                // Builds a name of the form HoningScreens_<part file without ".prt">_<yyyyMMdd>.
                // Replace removes every occurrence of ".prt", not only one at the end.
                string name = "HoningScreens_" + languageFile.FilePart.Replace(".prt", "") + "_" + Now.Year.ToString("0000") + Now.Month.ToString("00") + Now.Day.ToString("00");
                printDocument.DocumentName = name;
                // PrintDocument.Print runs the BeginPrint, PrintPage and EndPrint events before it
                // returns, so the stored list is still set while the pages are drawn.
                printDocument.Print();
            }

            // Clearing the list after printing makes the next run start from the list passed to
            // its own BeginPrint call.
            CtrList = null;
            _ctrList = null;
        }
        #endregion
    }
}
