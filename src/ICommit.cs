/*
 * Declares a single Commit operation that takes no arguments and returns nothing.
 */
namespace lanviNix
{
    public interface ICommit
    {
        void Commit();
    }
}
