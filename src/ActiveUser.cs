/*
 * Holds the current user's record, set through SetUser, and exposes its ID and name.
 */
using cspVarSetup;

namespace lanviNix;

public class ActiveUser : IActiveUser
{
    private clsVarSetup.userRecord _usrR;

    public string Id => _usrR.ID;

    public string Name => _usrR.Name;

    public clsVarSetup.userRecord UsrR => _usrR;

    public void SetUser(clsVarSetup.userRecord usrR)
    {
        _usrR = usrR;
    }
}
