/*
 * Holds the English display text for a print settings dialog and a printed parameter report as
 * public, writable string fields, so any caller can overwrite any entry. The fields are grouped by
 * the part of the dialog or report they name. Fields that hold data rather than fixed text start
 * as empty strings.
 */
namespace Dorlario.HoningHMI.PrintForms
{
    public class LanguageFiles
    {
        // PrintSetting
        public string PrintSettings = "Print Settings";

        // printer
        public string gB_Printer = "Printer";

        public string lbl_PrinterName = "Printername";
        public string lbl_PrinterStatus = "Printerstatus";
        public string lbl_PrinterType = "Printertype";

        public string Pages = "Pages";

        // Category
        public string gB_SelectCategory = "Select category";

        /// <summary>
        /// Caption for the check box that covers every category; each caption after it names a
        /// single category.
        /// </summary>
        public string chk_All = "Select All";

        public string chk_Workpiece = "Workpiece";
        public string chk_Gearing = "Gearing";
        public string chk_Honingring = "Honingwheel";
        public string chk_Measuring = "Meassuring";
        public string chk_Loading = "Loading";

        public string chk_HeadDresser = "Headdresser (DDR)";
        public string chk_Dresser = "Dresser (DDG)";
        public string chk_VSP = "VarioSpeedDresser (VSD)";
        public string chk_Skv = "Skiving (SKV)";
        public string chk_Grd = "Grinding";
        public string chk_VarCham = "VarioChamfering";

        // ScalingOptions
        public string lbl_ScaleTyp = "Scaling Typ";

        /// <summary>
        /// Holds the two scaling choices in this fixed order; as an array, its elements can be
        /// changed one by one without replacing the field.
        /// </summary>
        public string[] cbo_ScalingTyp = new string[] { "None", "Fit to printer margins" };

        public string lbl_Copies = "Number of Copies";
        public string chk_Sorted = "Collate";

        // ButtonOK and Cancel
        public string btn_OK = "O.K.";

        public string btn_Cancel = "Cancel";
        public string btn_PageSetup = "Page Setup";

        // PrintDocument
        public string Company = "A company of the CONTOSO HOLDINGS";

        public string Paramter = "Parameter of processing";
        /// <summary>
        /// Fields from here start empty; this class never assigns them, so they stay empty until
        /// other code sets them.
        /// </summary>
        public string AppVersion = "";

        public string FileDDG = "";
        public string FileDDR = "";
        public string FileVSD = "";
        public string FileSkv = "";
        public string FileGrd = "";
        public string FileVarCham = "";
        public string FilePart = "";
        public string FileGearing = "";
        public string FileHoningWheel = "";
        public string FileMeasure = "";
        public string FileLoading = "";

        /// <summary>
        /// Captions whose names match the value fields WstNo, NumberOfTeeth, Modul and Beta below.
        /// </summary>
        public string sWSTNo = "Drawing No.";
        public string sNumberOfTeeth = "Number of teeth [z]";
        public string sModul = "Modul [mn]";
        public string sBeta = "Helixangle [β]";
        public string sDate = "Date of printing";

        public string WstNo = "";
        public string NumberOfTeeth = "";
        public string Modul = "";
        public string Beta = "";
    }
}
