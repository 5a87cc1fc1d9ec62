// Stand-in for the cspSeek / pelnodexSeek screen module, loaded by file name: the patient, admission and code searches (FormManager, CsRef, modCommon, SpreadSearchEvent_Yewe), as a window naming the search; the search text comes back as given.
using System.Reflection;

namespace cspSeek
{
    // Each search hands back by reference the text it was given, laid out as the caller reads it
    // (chart in 1-8, name from 11; admission and discharge dates in 11-18 and 19-26; "code,name").
    public class clsSeek : cspRefInterface.ICspSeek
    {
        // IRef.CspSeek: modCommon.15.cs opens the patient-group popup.
        public void PopUpWjBunryu(string chart, string ymd)
            => StandIn.Open(MethodBase.GetCurrentMethod(), chart, ymd);

        // modCommon.InjukSearchShow passes 4 arguments, CsRef 6.
        public void InjukSearch(object suRec, object con, string gubun, ref string sCode, object owner = null, object point = null)
            => StandIn.Open(MethodBase.GetCurrentMethod(), suRec, con, gubun, sCode, owner, point);

        // FormManager passes 6 arguments (kind "통합"), CsRef 8.
        public void IbSearch(object suRec, object kwaSuRec, object con, string gubun, string kind, ref string code, string etc1 = "", string etc2 = "")
            => StandIn.Open(MethodBase.GetCurrentMethod(), suRec, kwaSuRec, con, gubun, kind, code, etc1, etc2);

        public void BrSearch(object suRec, object con, string gubun, ref string result, string kind)
            => StandIn.Open(MethodBase.GetCurrentMethod(), suRec, con, gubun, result, kind);
    }
}
