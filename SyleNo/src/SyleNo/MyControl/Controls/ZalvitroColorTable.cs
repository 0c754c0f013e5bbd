/*
 * A professional colour table with no overrides, so it supplies the base colours.
 */
namespace SyleNo.MyControl.Controls
{
    public class ZalvitroColorTable : System.Windows.Forms.ProfessionalColorTable
    {
        public ZalvitroColorTable()
        { }
    }
}
