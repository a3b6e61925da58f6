using System.Windows.Forms;
using System.Drawing;

namespace Dorlario.HoningHMI.PrintForms
{
    /// <summary>
    /// elements to be printed
    /// </summary>
    public class PrintObjects
    {
        /// <summary>
        /// control for the print
        /// </summary>
        private Control ctr;
        /// <summary>
        /// enum for the print sequence
        /// </summary>
        private Category cat;
        /// <summary>
        /// can be used if its not a control
        /// </summary>
        private Image img;

        public Control Ctr
        {
            get { return ctr; }
        }

        /// <summary>
        /// Sets the item's place in the print order.
        /// </summary>
        public Category Cat
        {
            get { return cat; }
        }

        public Image Img
        {
            get { return img; }
        }

        /// <summary>
        /// Only the control is stored, so Img stays null for items built this way.
        /// </summary>
        public PrintObjects(Control _ctr, Category _cat)
        {
            ctr = _ctr;
            cat = _cat;
        }

        /// <summary>
        /// Only the picture is stored here, so Ctr stays null; readers must check which of Ctr or
        /// Img is set.
        /// </summary>
        public PrintObjects(Image _img, Category _cat)
        {
            img = _img;
            cat = _cat;
        }
    }
}
