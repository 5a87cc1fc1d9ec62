// Stand-in for the pelnodexHiraDUREngine module, loaded by file name: the DUR patient window (CsDUR), a window naming the patient; nothing is checked with the DUR service.
using System.Reflection;

namespace pelnodexHiraDUREngine
{
    public class clsHiraDUREngine
    {
        // True when the patient's resident number was given.
        public bool HIRADURPaitentInfo(object con, object suRec, object kwaSuRec, object client, object prescription, object resultSet,
            string saup, string jumin, string suname, string ymd, object mUsrR, string appPath, bool nonPassive)
        {
            StandIn.Open(MethodBase.GetCurrentMethod(), con, suRec, kwaSuRec, client, prescription, resultSet, saup, jumin, suname, ymd, mUsrR, appPath, nonPassive);
            return !string.IsNullOrWhiteSpace(jumin);
        }
    }
}
