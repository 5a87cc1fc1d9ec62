/*
 * Holds one record's worth of values as plain get/set properties, with no logic beyond storing and
 * returning each value. An instance is either built empty and filled by assigning properties, or
 * built from an IDataReader, in which case the whole object and the reader are passed to
 * ConvenientLib's DataReaderEx.SetProperties, and that call decides which properties receive
 * values. No property reads or updates another. Related-looking groups, such as the O-prefixed
 * properties, the sign and cert pairs and the numbered Time, Chk and User triples, stay consistent
 * only if callers set them together.
 */
using System.Data;
using System.Runtime.CompilerServices;

namespace lanviNix
{
    /// <summary>
    /// Every property here follows one pattern: a private backing field, a getter that returns it
    /// and a setter that stores the given value unchanged. Nothing checks for null, empty strings,
    /// negative or out-of-range numbers. On the parameterless path, long, int and double properties
    /// start at 0, and string and byte[] properties start at null, so code reading an unfilled
    /// model must handle null text.
    /// </summary>
    public class JyModel
    {
        #region 원장 
        /// <summary>
        /// Auto, Jrauto and Mcauto are the only long-typed values; a long holds up to
        /// 9,223,372,036,854,775,807, so values above the int limit of 2,147,483,647 fit here
        /// without overflow.
        /// </summary>
        private long _Auto;
        public long Auto { get { return _Auto; } set { _Auto = value; } }
        private long _Jrauto;
        public long Jrauto { get { return _Jrauto; } set { _Jrauto = value; } }
        private string _Saup;
        public string Saup { get { return _Saup; } set { _Saup = value; } }
        private string _Weibgu;
        public string Weibgu { get { return _Weibgu; } set { _Weibgu = value; } }
        private string _Chart;
        public string Chart { get { return _Chart; } set { _Chart = value; } }
        private string _Yuhyung;
        public string Yuhyung { get { return _Yuhyung; } set { _Yuhyung = value; } }
        private string _Jinchal;
        public string Jinchal { get { return _Jinchal; } set { _Jinchal = value; } }
        private string _Dd;
        public string Dd { get { return _Dd; } set { _Dd = value; } }
        /// <summary>
        /// Ymd, like Gumymd, Changeymd and the later date and Time properties, is kept as a string,
        /// so nothing here parses it or checks its format. A string comparison of two such values
        /// orders them character by character, which matches date order only when every value uses
        /// the same fixed-width layout.
        /// </summary>
        private string _Ymd;
        public string Ymd { get { return _Ymd; } set { _Ymd = value; } }
        /// <summary>
        /// Dup is an int that defaults to 0, so an unset value cannot be told apart from an
        /// explicit 0.
        /// </summary>
        private int _Dup;
        public int Dup { get { return _Dup; } set { _Dup = value; } }
        private long _Mcauto;
        public long Mcauto { get { return _Mcauto; } set { _Mcauto = value; } }
        private string _Yscode;
        public string Yscode { get { return _Yscode; } set { _Yscode = value; } }
        private string _Myung;
        public string Myung { get { return _Myung; } set { _Myung = value; } }
        private string _Gu;
        public string Gu { get { return _Gu; } set { _Gu = value; } }
        /// <summary>
        /// Wecode is written in block form but behaves like the one-line properties: the getter
        /// returns _Wecode and the setter stores the value as given. Owecode is a separate field,
        /// so setting one leaves the other unchanged.
        /// </summary>
        private string _Wecode;
        public string Wecode
        {
            get
            {
                return _Wecode;
            }
            set
            {
                _Wecode = value;
            }
        }
        private string _Hcode;
        public string Hcode { get { return _Hcode; } set { _Hcode = value; } }
        private string _Mcode;
        public string Mcode { get { return _Mcode; } set { _Mcode = value; } }
        /// <summary>
        /// Danga, Jumsu, Ilto, Htoyak and Kumak are doubles, which store binary fractions. A value
        /// such as 0.1 is not exact, so adding 0.1 three times gives 0.30000000000000004 rather
        /// than 0.3, and code that compares or totals these values should round or use a tolerance.
        /// </summary>
        private double _Danga;
        public double Danga { get { return _Danga; } set { _Danga = value; } }
        private double _Jumsu;
        public double Jumsu { get { return _Jumsu; } set { _Jumsu = value; } }
        private double _Ilto;
        public double Ilto { get { return _Ilto; } set { _Ilto = value; } }
        /// <summary>
        /// Haesu and Chongto are ints while Ilto beside them is a double. Arithmetic mixing them is
        /// done in double, and casting such a result back to int truncates toward zero, so
        /// 2.9999999 becomes 2.
        /// </summary>
        private int _Haesu;
        public int Haesu { get { return _Haesu; } set { _Haesu = value; } }
        private int _Chongto;
        public int Chongto { get { return _Chongto; } set { _Chongto = value; } }
        private double _Htoyak;
        public double Htoyak { get { return _Htoyak; } set { _Htoyak = value; } }
        private string _Yongbup;
        public string Yongbup { get { return _Yongbup; } set { _Yongbup = value; } }
        private string _Simya;
        public string Simya { get { return _Simya; } set { _Simya = value; } }
        private string _Extendcode;
        public string Extendcode { get { return _Extendcode; } set { _Extendcode = value; } }
        /// <summary>
        /// Gyobu is an int, so unlike the double fields around it, it cannot hold a fractional
        /// part; assigning a double to it needs an explicit cast, which drops the fraction.
        /// </summary>
        private int _Gyobu;
        public int Gyobu { get { return _Gyobu; } set { _Gyobu = value; } }
        private double _Kumak;
        public double Kumak { get { return _Kumak; } set { _Kumak = value; } }
        private string _Gumymd;
        public string Gumymd { get { return _Gumymd; } set { _Gumymd = value; } }
        private string _Changeymd;
        public string Changeymd { get { return _Changeymd; } set { _Changeymd = value; } }
        private string _Gschk;
        public string Gschk { get { return _Gschk; } set { _Gschk = value; } }
        private string _Username;
        public string Username { get { return _Username; } set { _Username = value; } }
        private string _Giwang;
        public string Giwang { get { return _Giwang; } set { _Giwang = value; } }
        private string _Dpgubun;
        public string Dpgubun { get { return _Dpgubun; } set { _Dpgubun = value; } }
        private string _Dpcode;
        public string Dpcode { get { return _Dpcode; } set { _Dpcode = value; } }
        private string _Sutakkiho;
        public string Sutakkiho { get { return _Sutakkiho; } set { _Sutakkiho = value; } }
        private string _Send;
        public string Send { get { return _Send; } set { _Send = value; } }
        private string _Bcode;
        public string Bcode { get { return _Bcode; } set { _Bcode = value; } }
        private string _Jcode;
        public string Jcode { get { return _Jcode; } set { _Jcode = value; } }
        private string _Bubcode;
        public string Bubcode { get { return _Bubcode; } set { _Bubcode = value; } }
        private string _Chamgo;
        public string Chamgo { get { return _Chamgo; } set { _Chamgo = value; } }
        private string _Bs;
        public string Bs { get { return _Bs; } set { _Bs = value; } }
        /// <summary>
        /// Rilto, Milto, Lilto, Dilto and Bilto are five separate doubles with no total kept.
        /// Nothing here ties their values to Ilto, so any sum or consistency between them is up to
        /// the code that fills the model.
        /// </summary>
        private double _Rilto;
        public double Rilto { get { return _Rilto; } set { _Rilto = value; } }
        private double _Milto;
        public double Milto { get { return _Milto; } set { _Milto = value; } }
        private double _Lilto;
        public double Lilto { get { return _Lilto; } set { _Lilto = value; } }
        private double _Dilto;
        public double Dilto { get { return _Dilto; } set { _Dilto = value; } }
        private double _Bilto;
        public double Bilto { get { return _Bilto; } set { _Bilto = value; } }
        private string _Ybchasu;
        public string Ybchasu { get { return _Ybchasu; } set { _Ybchasu = value; } }
        /// <summary>
        /// Etc1 to Etc30 are string slots spread through the class in four runs (1–5, 6–15, 16–20,
        /// 21–30). They all behave the same, default to null and place no limit on what they
        /// contain.
        /// </summary>
        private string _Etc1;
        public string Etc1 { get { return _Etc1; } set { _Etc1 = value; } }
        private string _Etc2;
        public string Etc2 { get { return _Etc2; } set { _Etc2 = value; } }
        private string _Etc3;
        public string Etc3 { get { return _Etc3; } set { _Etc3 = value; } }
        private string _Etc4;
        public string Etc4 { get { return _Etc4; } set { _Etc4 = value; } }
        private string _Etc5;
        public string Etc5 { get { return _Etc5; } set { _Etc5 = value; } }
        private string _Dc;
        public string Dc { get { return _Dc; } set { _Dc = value; } }
        private string _Orderday;
        public string Orderday { get { return _Orderday; } set { _Orderday = value; } }
        /// <summary>
        /// Orderchongto and Ordercount are ints. In C#'s default unchecked context, a sum of such
        /// values past 2,147,483,647 wraps to a negative number instead of throwing.
        /// </summary>
        private int _Orderchongto;
        public int Orderchongto { get { return _Orderchongto; } set { _Orderchongto = value; } }
        private int _Ordercount;
        public int Ordercount { get { return _Ordercount; } set { _Ordercount = value; } }
        private string _Tewonyak;
        public string Tewonyak { get { return _Tewonyak; } set { _Tewonyak = value; } }
        /// <summary>
        /// The O-prefixed run from Ogu to Osend, plus Onotpulv further down, repeats names from the
        /// unprefixed properties with the same types: Oilto is a double, Ohaesu and Ochongto are
        /// ints, and the rest are strings. Each has its own field, so copying values between the
        /// two sets is left to callers.
        /// </summary>
        private string _Ogu;
        public string Ogu { get { return _Ogu; } set { _Ogu = value; } }
        private string _Owecode;
        public string Owecode { get { return _Owecode; } set { _Owecode = value; } }
        private double _Oilto;
        public double Oilto { get { return _Oilto; } set { _Oilto = value; } }
        private int _Ohaesu;
        public int Ohaesu { get { return _Ohaesu; } set { _Ohaesu = value; } }
        private int _Ochongto;
        public int Ochongto { get { return _Ochongto; } set { _Ochongto = value; } }
        private string _Oyongbup;
        public string Oyongbup { get { return _Oyongbup; } set { _Oyongbup = value; } }
        private string _Osimya;
        public string Osimya { get { return _Osimya; } set { _Osimya = value; } }
        private string _Ogonghyu;
        public string Ogonghyu { get { return _Ogonghyu; } set { _Ogonghyu = value; } }
        private string _Ostat;
        public string Ostat { get { return _Ostat; } set { _Ostat = value; } }
        private string _Ogschk;
        public string Ogschk { get { return _Ogschk; } set { _Ogschk = value; } }
        private string _Oextendcode;
        public string Oextendcode { get { return _Oextendcode; } set { _Oextendcode = value; } }
        private string _Ochamgo;
        public string Ochamgo { get { return _Ochamgo; } set { _Ochamgo = value; } }
        private string _Ogiwang;
        public string Ogiwang { get { return _Ogiwang; } set { _Ogiwang = value; } }
        private string _Odpgubun;
        public string Odpgubun { get { return _Odpgubun; } set { _Odpgubun = value; } }
        private string _Odpcode;
        public string Odpcode { get { return _Odpcode; } set { _Odpcode = value; } }
        private string _Osend;
        public string Osend { get { return _Osend; } set { _Osend = value; } }
        /// <summary>
        /// Four date strings here and five user strings below share the Doc, Dc, Pu and Act
        /// prefixes, and Up appears only among the users. Nothing checks that a user is set when
        /// the matching date is, or the reverse.
        /// </summary>
        private string _Docdate;
        public string Docdate { get { return _Docdate; } set { _Docdate = value; } }
        private string _Dcdate;
        public string Dcdate { get { return _Dcdate; } set { _Dcdate = value; } }
        private string _Pudate;
        public string Pudate { get { return _Pudate; } set { _Pudate = value; } }
        private string _Actdate;
        public string Actdate { get { return _Actdate; } set { _Actdate = value; } }
        private string _Docuser;
        public string Docuser { get { return _Docuser; } set { _Docuser = value; } }
        private string _Upuser;
        public string Upuser { get { return _Upuser; } set { _Upuser = value; } }
        private string _Dcuser;
        public string Dcuser { get { return _Dcuser; } set { _Dcuser = value; } }
        private string _Puuser;
        public string Puuser { get { return _Puuser; } set { _Puuser = value; } }
        private string _Actuser;
        public string Actuser { get { return _Actuser; } set { _Actuser = value; } }
        /// <summary>
        /// The byte[] properties store and return the array reference itself, not a copy. Changing
        /// an element of an array read from Insign or any other sign property changes the data held
        /// by this model, and a caller that assigns an array can still modify it afterwards. Each
        /// one defaults to null, so check it before reading Length.
        /// </summary>
        private byte[] _Insign;
        public byte[] Insign { get { return _Insign; } set { _Insign = value; } }
        private byte[] _Docsign;
        public byte[] Docsign { get { return _Docsign; } set { _Docsign = value; } }
        private byte[] _Upsign;
        public byte[] Upsign { get { return _Upsign; } set { _Upsign = value; } }
        private byte[] _Dcsign;
        public byte[] Dcsign { get { return _Dcsign; } set { _Dcsign = value; } }
        private byte[] _Pusign;
        public byte[] Pusign { get { return _Pusign; } set { _Pusign = value; } }
        private byte[] _Actsign;
        public byte[] Actsign { get { return _Actsign; } set { _Actsign = value; } }
        /// <summary>
        /// Incert through Actcert are strings whose prefixes (In, Doc, Up, Dc, Pu, Act) match the
        /// six byte[] properties above one for one. They are stored independently, so a sign can be
        /// set without its cert and the reverse.
        /// </summary>
        private string _Incert;
        public string Incert { get { return _Incert; } set { _Incert = value; } }
        private string _Doccert;
        public string Doccert { get { return _Doccert; } set { _Doccert = value; } }
        private string _Upcert;
        public string Upcert { get { return _Upcert; } set { _Upcert = value; } }
        private string _Dccert;
        public string Dccert { get { return _Dccert; } set { _Dccert = value; } }
        private string _Pucert;
        public string Pucert { get { return _Pucert; } set { _Pucert = value; } }
        private string _Actcert;
        public string Actcert { get { return _Actcert; } set { _Actcert = value; } }
        private string _Etc6;
        public string Etc6 { get { return _Etc6; } set { _Etc6 = value; } }
        private string _Etc7;
        public string Etc7 { get { return _Etc7; } set { _Etc7 = value; } }
        private string _Etc8;
        public string Etc8 { get { return _Etc8; } set { _Etc8 = value; } }
        private string _Etc9;
        public string Etc9 { get { return _Etc9; } set { _Etc9 = value; } }
        private string _Etc10;
        public string Etc10 { get { return _Etc10; } set { _Etc10 = value; } }
        private string _Etc11;
        public string Etc11 { get { return _Etc11; } set { _Etc11 = value; } }
        private string _Etc12;
        public string Etc12 { get { return _Etc12; } set { _Etc12 = value; } }
        private string _Etc13;
        public string Etc13 { get { return _Etc13; } set { _Etc13 = value; } }
        private string _Etc14;
        public string Etc14 { get { return _Etc14; } set { _Etc14 = value; } }
        private string _Etc15;
        public string Etc15 { get { return _Etc15; } set { _Etc15 = value; } }
        /// <summary>
        /// Ordernumber and Durnumber are strings, so leading zeros and non-digit characters are
        /// kept exactly as given and no numeric range applies.
        /// </summary>
        private string _Ordernumber;
        public string Ordernumber { get { return _Ordernumber; } set { _Ordernumber = value; } }
        private string _Durnumber;
        public string Durnumber { get { return _Durnumber; } set { _Durnumber = value; } }
        private string _Etc16;
        public string Etc16 { get { return _Etc16; } set { _Etc16 = value; } }
        private string _Etc17;
        public string Etc17 { get { return _Etc17; } set { _Etc17 = value; } }
        private string _Etc18;
        public string Etc18 { get { return _Etc18; } set { _Etc18 = value; } }
        private string _Etc19;
        public string Etc19 { get { return _Etc19; } set { _Etc19 = value; } }
        private string _Etc20;
        public string Etc20 { get { return _Etc20; } set { _Etc20 = value; } }
        /// <summary>
        /// Daycnt is an int defaulting to 0; it is not derived from any date property here, so it
        /// changes only when assigned.
        /// </summary>
        private int _Daycnt;
        public int Daycnt { get { return _Daycnt; } set { _Daycnt = value; } }
        private string _Changeorder;
        public string Changeorder { get { return _Changeorder; } set { _Changeorder = value; } }
        private string _Notpulv;
        public string Notpulv { get { return _Notpulv; } set { _Notpulv = value; } }
        private string _Onotpulv;
        public string Onotpulv { get { return _Onotpulv; } set { _Onotpulv = value; } }
        private string _Etc21;
        public string Etc21 { get { return _Etc21; } set { _Etc21 = value; } }
        private string _Etc22;
        public string Etc22 { get { return _Etc22; } set { _Etc22 = value; } }
        private string _Etc23;
        public string Etc23 { get { return _Etc23; } set { _Etc23 = value; } }
        private string _Etc24;
        public string Etc24 { get { return _Etc24; } set { _Etc24 = value; } }
        private string _Etc25;
        public string Etc25 { get { return _Etc25; } set { _Etc25 = value; } }
        private string _Etc26;
        public string Etc26 { get { return _Etc26; } set { _Etc26 = value; } }
        private string _Etc27;
        public string Etc27 { get { return _Etc27; } set { _Etc27 = value; } }
        private string _Etc28;
        public string Etc28 { get { return _Etc28; } set { _Etc28 = value; } }
        private string _Etc29;
        public string Etc29 { get { return _Etc29; } set { _Etc29 = value; } }
        private string _Etc30;
        public string Etc30 { get { return _Etc30; } set { _Etc30 = value; } }
        /// <summary>
        /// Jgubun and Kind are free strings; no enumeration or allowed set of values is enforced on
        /// them.
        /// </summary>
        private string _Jgubun;
        public string Jgubun { get { return _Jgubun; } set { _Jgubun = value; } }
        private string _Kind;
        public string Kind { get { return _Kind; } set { _Kind = value; } }
        /// <summary>
        /// Time1 to Time10, Chk1 to Chk10 and User1 to User10 form ten numbered triples of strings
        /// laid out in order. The class has no indexer or collection over them, so code that walks
        /// the triples must name each property, and an eleventh triple means adding three fields
        /// and three properties by hand.
        /// </summary>
        private string _Time1;
        public string Time1 { get { return _Time1; } set { _Time1 = value; } }
        private string _Chk1;
        public string Chk1 { get { return _Chk1; } set { _Chk1 = value; } }
        private string _User1;
        public string User1 { get { return _User1; } set { _User1 = value; } }
        private string _Time2;
        public string Time2 { get { return _Time2; } set { _Time2 = value; } }
        private string _Chk2;
        public string Chk2 { get { return _Chk2; } set { _Chk2 = value; } }
        private string _User2;
        public string User2 { get { return _User2; } set { _User2 = value; } }
        private string _Time3;
        public string Time3 { get { return _Time3; } set { _Time3 = value; } }
        private string _Chk3;
        public string Chk3 { get { return _Chk3; } set { _Chk3 = value; } }
        private string _User3;
        public string User3 { get { return _User3; } set { _User3 = value; } }
        private string _Time4;
        public string Time4 { get { return _Time4; } set { _Time4 = value; } }
        private string _Chk4;
        public string Chk4 { get { return _Chk4; } set { _Chk4 = value; } }
        private string _User4;
        public string User4 { get { return _User4; } set { _User4 = value; } }
        private string _Time5;
        public string Time5 { get { return _Time5; } set { _Time5 = value; } }
        private string _Chk5;
        public string Chk5 { get { return _Chk5; } set { _Chk5 = value; } }
        private string _User5;
        public string User5 { get { return _User5; } set { _User5 = value; } }
        private string _Time6;
        public string Time6 { get { return _Time6; } set { _Time6 = value; } }
        private string _Chk6;
        public string Chk6 { get { return _Chk6; } set { _Chk6 = value; } }
        private string _User6;
        public string User6 { get { return _User6; } set { _User6 = value; } }
        private string _Time7;
        public string Time7 { get { return _Time7; } set { _Time7 = value; } }
        private string _Chk7;
        public string Chk7 { get { return _Chk7; } set { _Chk7 = value; } }
        private string _User7;
        public string User7 { get { return _User7; } set { _User7 = value; } }
        private string _Time8;
        public string Time8 { get { return _Time8; } set { _Time8 = value; } }
        private string _Chk8;
        public string Chk8 { get { return _Chk8; } set { _Chk8 = value; } }
        private string _User8;
        public string User8 { get { return _User8; } set { _User8 = value; } }
        private string _Time9;
        public string Time9 { get { return _Time9; } set { _Time9 = value; } }
        private string _Chk9;
        public string Chk9 { get { return _Chk9; } set { _Chk9 = value; } }
        private string _User9;
        public string User9 { get { return _User9; } set { _User9 = value; } }
        private string _Time10;
        public string Time10 { get { return _Time10; } set { _Time10 = value; } }
        private string _Chk10;
        public string Chk10 { get { return _Chk10; } set { _Chk10 = value; } }
        private string _User10;
        public string User10 { get { return _User10; } set { _User10 = value; } }


        #endregion

        /// <summary>
        /// Fills the model by handing this instance and dr to DataReaderEx.SetProperties. The class
        /// does no mapping itself, so which columns land in which properties, and what happens for
        /// absent columns or DBNull values, is decided there. An IDataReader gives access to field
        /// values only after Read has returned true, so dr should be positioned on a row before
        /// this constructor runs. Take care when renaming or retyping properties, because the whole
        /// object is what SetProperties receives.
        /// </summary>
        public JyModel(IDataReader dr)
        {
            ConvenientLib.Common.Sqls.DataReaderEx.SetProperties(this, dr);
        }
        /// <summary>
        /// Leaves every property at its default, 0 for numbers and null for strings and byte
        /// arrays, so the caller can assign values one by one.
        /// </summary>
        public JyModel()
        {
        }
    }
}
