namespace Dorlario.HoningHMI.PrintForms
{
    /// <summary>
    /// Groups the print objects. The order of the members is the order of the printed pages and
    /// of the file name lines on the cover sheet.
    /// </summary>
    public enum Category
    {
        Workpiece,
        Gearing,
        Honingring,
        Meassuring,
        Loading,
        HeadDresser,
        Dresser,
        VSP,
        Skv,
        Grd,
        VarioChamfering
    }
}
