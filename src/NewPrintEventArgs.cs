/*
 * Wraps an existing print event with a given PrintDocument, copying the event's action and cancel
 * flag when constructed.
 */
using System.Drawing.Printing;

namespace Dorlario.HoningHMI.PrintForms
{
    internal class NewPrintEventArgs : PrintEventArgs
    {
        private PrintAction printAction;
        private PrintDocument document;

        public NewPrintEventArgs(PrintEventArgs e, PrintDocument document)
        {
            this.document = document;
            printAction = e.PrintAction;
            Cancel = e.Cancel;
        }

        /// <summary>
        /// Hides the base PrintAction with the copied value.
        /// </summary>
        public PrintAction PrintAction { get { return printAction; } }
        public PrintDocument Document { get { return document; } }
    }
}
