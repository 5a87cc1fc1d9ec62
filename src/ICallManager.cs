/*
 * Declares a single call that shows the manager form for a given user record.
 */
using cspVarSetup;

namespace lanviNix
{
    public interface ICallManager
    {
        void ShowManagerForm(clsVarSetup.userRecord mUsrR);
    }
}
