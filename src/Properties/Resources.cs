using System.Drawing;

namespace Dorlario.HoningHMI.PrintForms.Properties
{
    /// <summary>
    /// The artwork of the printout, embedded in the assembly from the Resources folder. The art
    /// itself is missing: each image is a blank placeholder of the size its place on the page needs.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap DorlarioBig { get { return GetBitmap("DorlarioBig"); } }
        internal static Bitmap Machine { get { return GetBitmap("Machine"); } }
        internal static Bitmap Root { get { return GetBitmap("Root"); } }
        internal static Bitmap Dorlario { get { return GetBitmap("Dorlario"); } }

        /// <summary>
        /// The stream stays open, as a Bitmap made from a stream needs it for its lifetime.
        /// </summary>
        private static Bitmap GetBitmap(string name)
        {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("Dorlario.HoningHMI.PrintForms.Resources." + name + ".png"));
        }
    }
}
