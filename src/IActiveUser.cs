/*
 * Exposes the current user's id, name and record, and SetUser takes a new userRecord.
 */
using cspVarSetup;

namespace lanviNix
{
    public interface IActiveUser
    {
        string Id { get; }
        string Name { get; }
        clsVarSetup.userRecord UsrR { get; }

        void SetUser(clsVarSetup.userRecord usrR);
    }
}
