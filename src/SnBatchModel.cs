/*
 * Holds one mutable record of named values, in long, int, double and string form, with no
 * behaviour beyond storing and returning them. Each private field is reached only through a public
 * property of the same name without the underscore, and each getter and setter passes the value
 * straight through. There is no constructor, validation, computation or change notification, so a
 * fresh instance holds zero in every numeric field and null in every string field until a caller
 * assigns them. Nothing links one field to another, and properties may be set in any order.
 */
namespace lanviNix
{
	/// <summary>
	/// Public, unsealed and unsynchronised, so threads that share one instance must coordinate
	/// their own reads and writes. Because the class never derives one value from another, any
	/// total or remainder in it is only as consistent as the code that assigned it.
	/// </summary>
	public class SnBatchModel
	{
		/// <summary>
		/// The two long fields start at 0, so 0 cannot be told apart from "never assigned" without
		/// outside context.
		/// </summary>
		long _Auto;
		long _Itauto;
		/// <summary>
		/// String fields default to null, not to an empty string, so callers that concatenate,
		/// compare or call methods on them must handle null.
		/// </summary>
		string _Initial;
		string _Calculated;
		string _Check;
		string _Carecheck;
		string _Index;
		string _Saup;
		string _Weibgu;
		string _Chart;
		string _Yuhyung;
		string _Jinchal;
		string _Ymd;
		string _Ibymd;
		string _Jabo;
		string _Ym;
		string _Fymd;
		string _Lymd;
		string _Suname;
		string _Sex;
		string _Age;
		string _Bscode;
		string _Gonghyu;
		string _Kwamok;
		string _Drgcode;
		string _Jongbl;
		/// <summary>
		/// The only int in the upper group. It defaults to 0, and dividing a double by it while it
		/// is 0 yields infinity rather than throwing, whereas integer division by it would throw
		/// DivideByZeroException.
		/// </summary>
		int _Ilsu;
		/// <summary>
		/// Numeric values from here are stored as double, so sums carry binary rounding: for
		/// example 0.1 + 0.2 gives 0.30000000000000004, not 0.3, which matters when comparing
		/// totals for equality.
		/// </summary>
		double _Chongkumak;
		double _Chungkumak;
		double _Bonkumak;
		double _Bigupkumak;
		double _Jangkumak;
		double _Jiwonkumak;
		double _Pregkumak;
		double _Pregbigup;
		double _Daebulkumak;
		double _Sangkumak;
		double _All100;
		double _Chong;
		double _Bchung;
		double _Achong;
		double _Bchong;
		double _Drugmargin;
		double _Schong;
		double _Bbonkumak;
		/// <summary>
		/// A second run of strings, each null until assigned.
		/// </summary>
		string _Duty;
		string _Chamgo;
		string _Dc;
		string _Inuser;
		string _Dcuser;
		string _Indate;
		string _Dcdate;
		string _Kind;
		/// <summary>
		/// Doubles placed between string groups; field order has no effect on behaviour.
		/// </summary>
		double _Engagekumak;
		double _Addkumak;
		string _Calmethod;
		string _Calday;
		string _Snday;
		string _Notcalculate;
		string _Addbigup;
		double _Carekumak;
		double _Daiperkumak;
		double _Etckumak;
		double _Snkumak;        
		double _Restkumak;
		double _Caretotal;
		double _Carerest;
		double _Daiperrest;
		double _Etcrest;
		string _Guardianname;
		string _Guardiantel;
		string _Guardianname2;
		string _Guardiantel2;
		/// <summary>
		/// Ints and doubles are interleaved here; the int fields hold whole numbers only, so a
		/// value such as 12.5 must be rounded or truncated by the caller before it is assigned.
		/// </summary>
		int _Dcper;
		int _Dcbigupper;
		double _Dckumak;
		int _Dccareper;
		int _Dcdaiperper;
		int _Dcetcper;
		double _Dccarekumak;
		double _Dcdaiperkumak;
		double _Dcetckumak;
		/// <summary>
		/// Stored in pairs of a general value and a matching "day" value, but nothing here computes
		/// one from the other, so keeping a pair consistent is the caller's job.
		/// </summary>
		double _Baseengagekumak;
		double _Baseengagedaykumak;
		double _Basecarekumak;
		double _Basecaredaykumak;
		double _Basedaiperkumak;
		double _Basedaiperdaykumak;
		double _Baseetckumak;
		double _Baseetcdaykumak;
		double _Exceptionkumak;
		/// <summary>
		/// Strings, including five numbered Etc slots, all with no format checking.
		/// </summary>
		string _Lastymd;
		string _Carelast;
		string _Etc1;
		string _Etc2;
		string _Etc3;
		string _Etc4;
		string _Etc5;
		/// <summary>
		/// Closing double fields, five of them numbered to match the Etc string slots by name only;
		/// no code ties each number to its string.
		/// </summary>
		double _Notpaykumak;
		double _Etckumak1;
		double _Etckumak2;
		double _Etckumak3;
		double _Etckumak4;
		double _Etckumak5;

		

		/// <summary>
		/// Every property below is a plain accessor over the field of the same name; none trims,
		/// converts or rejects input, so any value assigned, including null or a negative number,
		/// is returned unchanged.
		/// </summary>
		public long Auto { get => _Auto; set => _Auto = value; }
		public long Itauto { get => _Itauto; set => _Itauto = value; }
		public string Initial { get => _Initial; set => _Initial = value; }
		/// <summary>
		/// Check-style flags are typed as strings rather than bool, so any text is accepted and the
		/// meaning of each value rests on the code that reads it.
		/// </summary>
		public string Calculated { get => _Calculated; set => _Calculated = value; }
		public string Check { get => _Check; set => _Check = value; }
		public string Carecheck { get => _Carecheck; set => _Carecheck = value; }
		public string Index { get => _Index; set => _Index = value; }
		public string Saup { get => _Saup; set => _Saup = value; }
		public string Weibgu { get => _Weibgu; set => _Weibgu = value; }
		public string Chart { get => _Chart; set => _Chart = value; }
		public string Yuhyung { get => _Yuhyung; set => _Yuhyung = value; }
		public string Jinchal { get => _Jinchal; set => _Jinchal = value; }
		public string Ymd { get => _Ymd; set => _Ymd = value; }
		public string Ibymd { get => _Ibymd; set => _Ibymd = value; }
		public string Jabo { get => _Jabo; set => _Jabo = value; }
		public string Ym { get => _Ym; set => _Ym = value; }
		public string Fymd { get => _Fymd; set => _Fymd = value; }
		public string Lymd { get => _Lymd; set => _Lymd = value; }
		public string Suname { get => _Suname; set => _Suname = value; }
		public string Sex { get => _Sex; set => _Sex = value; }
		public string Age { get => _Age; set => _Age = value; }
		public string Bscode { get => _Bscode; set => _Bscode = value; }
		public string Gonghyu { get => _Gonghyu; set => _Gonghyu = value; }
		public string Kwamok { get => _Kwamok; set => _Kwamok = value; }
		public string Drgcode { get => _Drgcode; set => _Drgcode = value; }
		public string Jongbl { get => _Jongbl; set => _Jongbl = value; }
		/// <summary>
		/// Exposes the int field as is, so a negative value is accepted and returned.
		/// </summary>
		public int Ilsu { get => _Ilsu; set => _Ilsu = value; }
		/// <summary>
		/// The double properties accept NaN and infinity as well as ordinary values; for instance,
		/// assigning 0.0 / 0.0 stores NaN, and NaN == NaN is false in comparisons.
		/// </summary>
		public double Chongkumak { get => _Chongkumak; set => _Chongkumak = value; }
		public double Chungkumak { get => _Chungkumak; set => _Chungkumak = value; }
		public double Bonkumak { get => _Bonkumak; set => _Bonkumak = value; }
		public double Bigupkumak { get => _Bigupkumak; set => _Bigupkumak = value; }
		public double Jangkumak { get => _Jangkumak; set => _Jangkumak = value; }
		public double Jiwonkumak { get => _Jiwonkumak; set => _Jiwonkumak = value; }
		public double Pregkumak { get => _Pregkumak; set => _Pregkumak = value; }
		public double Pregbigup { get => _Pregbigup; set => _Pregbigup = value; }
		public double Daebulkumak { get => _Daebulkumak; set => _Daebulkumak = value; }
		public double Sangkumak { get => _Sangkumak; set => _Sangkumak = value; }
		public double All100 { get => _All100; set => _All100 = value; }
		public double Chong { get => _Chong; set => _Chong = value; }
		public double Bchung { get => _Bchung; set => _Bchung = value; }
		public double Achong { get => _Achong; set => _Achong = value; }
		public double Bchong { get => _Bchong; set => _Bchong = value; }
		public double Drugmargin { get => _Drugmargin; set => _Drugmargin = value; }
		public double Schong { get => _Schong; set => _Schong = value; }
		public double Bbonkumak { get => _Bbonkumak; set => _Bbonkumak = value; }
		public string Duty { get => _Duty; set => _Duty = value; }
		public string Chamgo { get => _Chamgo; set => _Chamgo = value; }
		public string Dc { get => _Dc; set => _Dc = value; }
		public string Inuser { get => _Inuser; set => _Inuser = value; }
		public string Dcuser { get => _Dcuser; set => _Dcuser = value; }
		public string Indate { get => _Indate; set => _Indate = value; }
		public string Dcdate { get => _Dcdate; set => _Dcdate = value; }
		public string Kind { get => _Kind; set => _Kind = value; }
		public double Engagekumak { get => _Engagekumak; set => _Engagekumak = value; }
		public double Addkumak { get => _Addkumak; set => _Addkumak = value; }
		public string Calmethod { get => _Calmethod; set => _Calmethod = value; }
		public string Calday { get => _Calday; set => _Calday = value; }
		public string Snday { get => _Snday; set => _Snday = value; }
		public string Notcalculate { get => _Notcalculate; set => _Notcalculate = value; }
		public string Addbigup { get => _Addbigup; set => _Addbigup = value; }
		public double Carekumak { get => _Carekumak; set => _Carekumak = value; }
		public double Daiperkumak { get => _Daiperkumak; set => _Daiperkumak = value; }
		public double Etckumak { get => _Etckumak; set => _Etckumak = value; }
		public double Snkumak { get => _Snkumak; set => _Snkumak = value; }
		public double Restkumak { get => _Restkumak; set => _Restkumak = value; }
		public double Caretotal { get => _Caretotal; set => _Caretotal = value; }
		public double Carerest { get => _Carerest; set => _Carerest = value; }
		public double Daiperrest { get => _Daiperrest; set => _Daiperrest = value; }
		public double Etcrest { get => _Etcrest; set => _Etcrest = value; }
		public string Guardianname { get => _Guardianname; set => _Guardianname = value; }
		public string Guardiantel { get => _Guardiantel; set => _Guardiantel = value; }
		public string Guardianname2 { get => _Guardianname2; set => _Guardianname2 = value; }
		public string Guardiantel2 { get => _Guardiantel2; set => _Guardiantel2 = value; }
		/// <summary>
		/// These int properties perform no range check: assigning 150 or -5 stores that value
		/// exactly.
		/// </summary>
		public int Dcper { get => _Dcper; set => _Dcper = value; }
		public int Dcbigupper { get => _Dcbigupper; set => _Dcbigupper = value; }
		public double Dckumak { get => _Dckumak; set => _Dckumak = value; }
		public int Dccareper { get => _Dccareper; set => _Dccareper = value; }
		public int Dcdaiperper { get => _Dcdaiperper; set => _Dcdaiperper = value; }
		public int Dcetcper { get => _Dcetcper; set => _Dcetcper = value; }
		/// <summary>
		/// The double counterparts of the int group above are independent fields; setting an int
		/// here does not update any double.
		/// </summary>
		public double Dccarekumak { get => _Dccarekumak; set => _Dccarekumak = value; }
		public double Dcdaiperkumak { get => _Dcdaiperkumak; set => _Dcdaiperkumak = value; }
		public double Dcetckumak { get => _Dcetckumak; set => _Dcetckumak = value; }
		/// <summary>
		/// Each Base property returns only its own field, so reading a day value never recomputes
		/// it from the matching general value.
		/// </summary>
		public double Baseengagekumak { get => _Baseengagekumak; set => _Baseengagekumak = value; }
		public double Baseengagedaykumak { get => _Baseengagedaykumak; set => _Baseengagedaykumak = value; }
		public double Basecarekumak { get => _Basecarekumak; set => _Basecarekumak = value; }
		public double Basecaredaykumak { get => _Basecaredaykumak; set => _Basecaredaykumak = value; }
		public double Basedaiperkumak { get => _Basedaiperkumak; set => _Basedaiperkumak = value; }
		public double Basedaiperdaykumak { get => _Basedaiperdaykumak; set => _Basedaiperdaykumak = value; }
		public double Baseetckumak { get => _Baseetckumak; set => _Baseetckumak = value; }
		public double Baseetcdaykumak { get => _Baseetcdaykumak; set => _Baseetcdaykumak = value; }
		public double Exceptionkumak { get => _Exceptionkumak; set => _Exceptionkumak = value; }
		public string Lastymd { get => _Lastymd; set => _Lastymd = value; }
		public string Carelast { get => _Carelast; set => _Carelast = value; }
		public string Etc1 { get => _Etc1; set => _Etc1 = value; }
		public string Etc2 { get => _Etc2; set => _Etc2 = value; }
		public string Etc3 { get => _Etc3; set => _Etc3 = value; }
		public string Etc4 { get => _Etc4; set => _Etc4 = value; }
		public string Etc5 { get => _Etc5; set => _Etc5 = value; }
		/// <summary>
		/// The last six properties end the class; they have no defaults beyond the zero every
		/// double field starts with.
		/// </summary>
		public double Notpaykumak { get => _Notpaykumak; set => _Notpaykumak = value; }
		public double Etckumak1 { get => _Etckumak1; set => _Etckumak1 = value; }
		public double Etckumak2 { get => _Etckumak2; set => _Etckumak2 = value; }
		public double Etckumak3 { get => _Etckumak3; set => _Etckumak3 = value; }
		public double Etckumak4 { get => _Etckumak4; set => _Etckumak4 = value; }
		public double Etckumak5 { get => _Etckumak5; set => _Etckumak5 = value; }
	}
}
