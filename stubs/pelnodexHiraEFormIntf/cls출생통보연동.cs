// Stand-in for the pelnodexHiraEFormIntf module, loaded by file name: the birth-notification screens (birthInfoListProcedure), as windows naming what they were given; nothing is sent.
using System.Reflection;

namespace pelnodexHiraEFormIntf
{
    public class cls출생통보연동
    {
        public void birthInfoSubmitSend(string saup, string motherJumin, string motherName, string babyJumin, string babyName, string babyBirthDay, string babySex,
            object ousrR, string babyGubun, string babySeq, string birthTime)
            => StandIn.Open(MethodBase.GetCurrentMethod(), saup, motherJumin, motherName, babyJumin, babyName, babyBirthDay, babySex, ousrR, babyGubun, babySeq, birthTime);

        public void birthInfoSubmitStatusSend(double bilAuto, object ousrR) => StandIn.Open(MethodBase.GetCurrentMethod(), bilAuto, ousrR);

        public void birthInfoManagement(object ousrR) => StandIn.Open(MethodBase.GetCurrentMethod(), ousrR);
    }
}
