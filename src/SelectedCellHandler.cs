/*
 * A callback delegate that receives only SelectedCellEventArgs, with no sender argument.
 */
namespace lanviNix
{
    public delegate void SelectedCellHandler(SelectedCellEventArgs e);
}
