// cspModels: arguments of the FormManager screen entries.
namespace cspModels.Dtos
{
    /// <summary>Opens a common form. MUsrR is the signed-in user record (cspVarSetup.clsVarSetup.userRecord).</summary>
    public class Show공통서식Dto
    {
        public dynamic MUsrR { get; set; }
        public object Owner { get; set; }
        public string Gubun { get; set; }
        public string Chart { get; set; }
        public string EmrSignAuto { get; set; }
        public string Ymd { get; set; }
        public string Weibgu { get; set; }
    }

    /// <summary>Opens the booking screen for a patient. MUsrR is the signed-in user record.</summary>
    public class Show예약등록Dto
    {
        public dynamic MUsrR { get; set; }
        public string Chart { get; set; }
        public string Yuhyung { get; set; }
        public string Ymd { get; set; }
        public string Suname { get; set; }
        public string Jinchal { get; set; }
        public string Weibgu { get; set; }
    }

    /// <summary>Patient record handed on to the result screens.</summary>
    public class wjtRecord
    {
    }
}
