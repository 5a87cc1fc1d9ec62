// The program's usage log (pelnodexLogin.dll): writes one programlog row for the signed-in user
// through lanviNix's programLoadProcedure.programLogTableInsert.
using System;
using lanviNix;
using static cspVarSetup.clsVarSetup;

namespace pelnodexLogin
{
    public class clsProgramLog
    {
        /// <summary>True when the row was written.</summary>
        public bool programLogInsert(string logGubun, string tProgram, string tSubProgram, userRecord tusrR)
        {
            try
            {
                programLoadProcedure.programLogTableInsert(logGubun, tusrR.ID, tusrR.Name, tProgram, tSubProgram, "", "", "", "", "", "", "", "");
                return true;
            }
            catch (Exception ex)
            {
                modCommon.ErrLog("pelnodexLogin", "programLogInsert", ex.Message, false);
                return false;
            }
        }
    }
}
