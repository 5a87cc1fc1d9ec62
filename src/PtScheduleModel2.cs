/*
 * Holds one record's values as a mutable object whose every public property reads and writes its
 * own private backing field directly. No getter or setter validates, converts, copies or raises
 * change notifications, and no property depends on another, so values can be set in any order and
 * read back unchanged.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace lanviNix
{
    /// <summary>
    /// Instances carry no behaviour beyond storage, so any rule about which combinations of values
    /// are valid must be enforced by the code that fills or reads them.
    /// </summary>
    public class PtScheduleModel2
    {
        /// <summary>
        /// The double fields start at 0 and the string fields at null until assigned; callers
        /// reading a fresh instance must handle null strings rather than expect empty ones.
        /// </summary>
        double _Auto;
        double _Ioauto;
        double _Iolauto;
        string _Saup;
        string _Weibgu;
        string _Chart;
        string _Yuhyung;
        string _Jinchal;
        string _Ymd;
        string _Center;        
        string _Centername;        
        string _Bcode;        
        string _Baseetc;        
        /// <summary>
        /// The only int field defaults to 0 and accepts any int, including negative values, because
        /// its setter performs no range check.
        /// </summary>
        int _Dup;        
        string _Etcname;        
        string _Base;        
        string _Basename;        
        string _Operator;        
        string _Opername;        
        string _Stime;        
        string _Etime;        
        string _Added;        
        string _Chk;        
        string _Suname;        
        string _Sex;        
        string _Age;        
        string _Bscode;        
        double _Jyauto;        
        string _Yscode;        
        string _Ysmyung;        
        double _Ilto;        
        string _Chamgo;        
        string _Dc;        
        string _Indate;        
        string _Update;        
        string _Addate;        
        string _Dcdate;        
        string _Inuser;        
        string _Upuser;        
        string _Aduser;        
        string _Dcuser;        
        /// <summary>
        /// The four byte array fields start as null, not as empty arrays, so a length check without
        /// a null check fails on an unset value.
        /// </summary>
        byte[] _Insign;        
        byte[] _Upsign;        
        byte[] _Adsign;        
        byte[] _Dcsign;        
        string _Incert;        
        string _Upcert;        
        string _Adcert;        
        string _Dccert;        
        string _Etc1;        
        string _Etc2;        
        string _Etc3;        
        string _Etc4;        
        string _Etc5;        
        /// <summary>
        /// The constructor sets nothing, so every field keeps its language default until a setter
        /// or object initializer assigns it.
        /// </summary>
        public PtScheduleModel2()
        {

        }
        /// <summary>
        /// The double properties accept any double, including NaN and infinities, and return
        /// exactly what was stored; for example, setting 1.5 and reading it back yields 1.5 with no
        /// rounding.
        /// </summary>
        public double Auto { get { return _Auto; } set { _Auto = value; } }
        public double Ioauto { get { return _Ioauto; } set { _Ioauto = value; } }
        public double Iolauto { get { return _Iolauto; } set { _Iolauto = value; } }
        public string Saup { get { return _Saup; } set { _Saup = value; } }
        public string Weibgu { get { return _Weibgu; } set { _Weibgu = value; } }
        public string Chart { get { return _Chart; } set { _Chart = value; } }
        public string Yuhyung { get { return _Yuhyung; } set { _Yuhyung = value; } }
        public string Jinchal { get { return _Jinchal; } set { _Jinchal = value; } }
        public string Ymd { get { return _Ymd; } set { _Ymd = value; } }
        public string Center { get { return _Center; } set { _Center = value; } } 
        public string Centername { get { return _Centername; } set { _Centername = value; } } 
        public string Bcode { get { return _Bcode; } set { _Bcode = value; } } 
        public string Baseetc { get { return _Baseetc; } set { _Baseetc = value; } } 
        public int Dup { get { return _Dup; } set { _Dup = value; } } 
        public string Etcname { get { return _Etcname; } set { _Etcname = value; } } 
        public string Base { get { return _Base; } set { _Base = value; } } 
        public string Basename { get { return _Basename; } set { _Basename = value; } } 
        public string Operator { get { return _Operator; } set { _Operator = value; } } 
        public string Opername { get { return _Opername; } set { _Opername = value; } } 
        public string Stime { get { return _Stime; } set { _Stime = value; } } 
        public string Etime { get { return _Etime; } set { _Etime = value; } } 
        public string Added { get { return _Added; } set { _Added = value; } } 
        public string Chk { get { return _Chk; } set { _Chk = value; } } 
        public string Suname { get { return _Suname; } set { _Suname = value; } } 
        public string Sex { get { return _Sex; } set { _Sex = value; } } 
        public string Age { get { return _Age; } set { _Age = value; } } 
        public string Bscode { get { return _Bscode; } set { _Bscode = value; } }  
        public double Jyauto { get { return _Jyauto; } set { _Jyauto = value; } }  
        public string Yscode { get { return _Yscode; } set { _Yscode = value; } } 
        public string Ysmyung { get { return _Ysmyung; } set { _Ysmyung = value; } } 
        public double Ilto { get { return _Ilto; } set { _Ilto = value; } }  
        public string Chamgo { get { return _Chamgo; } set { _Chamgo = value; } } 
        public string Dc { get { return _Dc; } set { _Dc = value; } } 
        /// <summary>
        /// These string properties store whatever text they are given, with no parsing or format
        /// check, so comparing or ordering them is plain string comparison unless the caller
        /// converts them first.
        /// </summary>
        public string Indate { get { return _Indate; } set { _Indate = value; } } 
        public string Update { get { return _Update; } set { _Update = value; } } 
        public string Addate { get { return _Addate; } set { _Addate = value; } } 
        public string Dcdate { get { return _Dcdate; } set { _Dcdate = value; } } 
        public string Inuser { get { return _Inuser; } set { _Inuser = value; } } 
        public string Upuser { get { return _Upuser; } set { _Upuser = value; } } 
        public string Aduser { get { return _Aduser; } set { _Aduser = value; } } 
        public string Dcuser { get { return _Dcuser; } set { _Dcuser = value; } } 
        /// <summary>
        /// The byte array properties store and return the array reference itself, so after
        /// assigning an array, changing its elements through the original variable also changes
        /// what the getter returns, and a caller that edits the returned array edits the stored
        /// data.
        /// </summary>
        public byte[] Insign { get { return _Insign; } set { _Insign = value; } } 
        public byte[] Upsign { get { return _Upsign; } set { _Upsign = value; } } 
        public byte[] Adsign { get { return _Adsign; } set { _Adsign = value; } } 
        public byte[] Dcsign { get { return _Dcsign; } set { _Dcsign = value; } } 
        public string Incert { get { return _Incert; } set { _Incert = value; } } 
        public string Upcert { get { return _Upcert; } set { _Upcert = value; } } 
        public string Adcert { get { return _Adcert; } set { _Adcert = value; } } 
        public string Dccert { get { return _Dccert; } set { _Dccert = value; } } 
        /// <summary>
        /// The five trailing string properties follow the same pattern as the rest, storing and
        /// returning their values unchanged with null as the starting value.
        /// </summary>
        public string Etc1 { get { return _Etc1; } set { _Etc1 = value; } } 
        public string Etc2 { get { return _Etc2; } set { _Etc2 = value; } } 
        public string Etc3 { get { return _Etc3; } set { _Etc3 = value; } } 
        public string Etc4 { get { return _Etc4; } set { _Etc4 = value; } } 
        public string Etc5 { get { return _Etc5; } set { _Etc5 = value; } } 

    }
}
