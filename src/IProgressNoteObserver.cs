/*
 * An observer that receives progress text through a plain update or a separate colored one.
 */
namespace lanviNix
{
    public interface IProgressNoteObserver
    {
        void UpdateProgress(string progress);
        void UpdateProgressWithColor(string progress);
    }
}
