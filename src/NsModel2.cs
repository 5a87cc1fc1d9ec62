/*
 * Holds one record as a flat set of properties, each reading and writing its own private backing
 * field with no validation, conversion or side effect. Because no member depends on another,
 * properties can be set in any order and partially filled instances are allowed. A new instance
 * starts with every string and byte array null and every number zero.
 */
namespace lanviNix
{
    public class NsModel2
    {
        /// <summary>
        /// Auto starts at 0, so an instance whose Auto was never set looks the same as one
        /// explicitly set to 0; callers needing that distinction must track it themselves.
        /// </summary>
        private long _Auto = default(long);
		public long Auto
		{
			get{ return _Auto;}
			set{ _Auto=value;}
		}

        private string _Saup = default(string);
		public string Saup
		{
			get{ return _Saup;}
			set{ _Saup=value;}
		}

        private string _Chart = default(string);
		public string Chart
		{
			get{ return _Chart;}
			set{ _Chart=value;}
		}

        /// <summary>
        /// Kept as plain text, so the setter takes any string, including null or empty, and no
        /// format is checked or normalised here.
        /// </summary>
        private string _Ibymd = default(string);
		public string Ibymd
		{
			get{ return _Ibymd;}
			set{ _Ibymd=value;}
		}

        private string _Ymd = default(string);
		public string Ymd
		{
			get{ return _Ymd;}
			set{ _Ymd=value;}
		}

        /// <summary>
        /// Dup is an int while Auto and Ntpsauto are long, so it cannot hold values above
        /// 2,147,483,647.
        /// </summary>
        private int _Dup = default(int);
		public int Dup
		{
			get{ return _Dup;}
			set{ _Dup=value;}
		}

        private string _Time = default(string);
		public string Time
		{
			get{ return _Time;}
			set{ _Time=value;}
		}

        private string _Teymd = default(string);
		public string Teymd
		{
			get{ return _Teymd;}
			set{ _Teymd=value;}
		}

        private string _Yuhyung = default(string);
		public string Yuhyung
		{
			get{ return _Yuhyung;}
			set{ _Yuhyung=value;}
		}

        private string _Bscode = default(string);
		public string Bscode
		{
			get{ return _Bscode;}
			set{ _Bscode=value;}
		}

        private string _Jinchal = default(string);
		public string Jinchal
		{
			get{ return _Jinchal;}
			set{ _Jinchal=value;}
		}

        private string _Suname = default(string);
		public string Suname
		{
			get{ return _Suname;}
			set{ _Suname=value;}
		}

        private string _Jumin = default(string);
		public string Jumin
		{
			get{ return _Jumin;}
			set{ _Jumin=value;}
		}

        private string _Nurse = default(string);
		public string Nurse
		{
			get{ return _Nurse;}
			set{ _Nurse=value;}
		}

        private string _Weymd = default(string);
		public string Weymd
		{
			get{ return _Weymd;}
			set{ _Weymd=value;}
		}

        /// <summary>
        /// Neyong1 and Neyong1rtf (and likewise Neyong2 and Neyong2rtf) are independent fields;
        /// setting one never updates the other, so a caller changing the text must also set its
        /// counterpart if both are meant to agree.
        /// </summary>
        private string _Neyong1 = default(string);
		public string Neyong1
		{
			get{ return _Neyong1;}
			set{ _Neyong1=value;}
		}

        private string _Neyong2 = default(string);
		public string Neyong2
		{
			get{ return _Neyong2;}
			set{ _Neyong2=value;}
		}

        private string _Username = default(string);
		public string Username
		{
			get{ return _Username;}
			set{ _Username=value;}
		}

        private long _Ntpsauto = default(long);
		public long Ntpsauto
		{
			get{ return _Ntpsauto;}
			set{ _Ntpsauto=value;}
		}

        /// <summary>
        /// Etc1 to Etc10 are untyped strings that this class gives no fixed meaning; any rule about
        /// their contents lives with the code that reads or writes them.
        /// </summary>
        private string _Etc1 = default(string);
		public string Etc1
		{
			get{ return _Etc1;}
			set{ _Etc1=value;}
		}

        private string _Etc2 = default(string);
		public string Etc2
		{
			get{ return _Etc2;}
			set{ _Etc2=value;}
		}

        private string _Etc3 = default(string);
		public string Etc3
		{
			get{ return _Etc3;}
			set{ _Etc3=value;}
		}

        private string _Etc4 = default(string);
		public string Etc4
		{
			get{ return _Etc4;}
			set{ _Etc4=value;}
		}

        private string _Etc5 = default(string);
		public string Etc5
		{
			get{ return _Etc5;}
			set{ _Etc5=value;}
		}

        private string _Dc = default(string);
		public string Dc
		{
			get{ return _Dc;}
			set{ _Dc=value;}
		}

        private string _Neyong1rtf = default(string);
		public string Neyong1rtf
		{
			get{ return _Neyong1rtf;}
			set{ _Neyong1rtf=value;}
		}

        private string _Neyong2rtf = default(string);
		public string Neyong2rtf
		{
			get{ return _Neyong2rtf;}
			set{ _Neyong2rtf=value;}
		}

        private string _Indate = default(string);
		public string Indate
		{
			get{ return _Indate;}
			set{ _Indate=value;}
		}

        private string _Update = default(string);
		public string Update
		{
			get{ return _Update;}
			set{ _Update=value;}
		}

        private string _Dcdate = default(string);
		public string Dcdate
		{
			get{ return _Dcdate;}
			set{ _Dcdate=value;}
		}

        private string _Upuser = default(string);
		public string Upuser
		{
			get{ return _Upuser;}
			set{ _Upuser=value;}
		}

        private string _Dcuser = default(string);
		public string Dcuser
		{
			get{ return _Dcuser;}
			set{ _Dcuser=value;}
		}

        /// <summary>
        /// The setter stores the array reference itself and the getter returns that same reference,
        /// so a caller who changes the array's bytes after assigning it also changes what this
        /// model holds.
        /// </summary>
        private byte[] _Insign = default(byte[]);
		public byte[] Insign
		{
			get{ return _Insign;}
			set{ _Insign=value;}
		}

        private byte[] _Upsign = default(byte[]);
		public byte[] Upsign
		{
			get{ return _Upsign;}
			set{ _Upsign=value;}
		}

        private byte[] _Dcsign = default(byte[]);
		public byte[] Dcsign
		{
			get{ return _Dcsign;}
			set{ _Dcsign=value;}
		}

        /// <summary>
        /// Incert, Upcert and Dccert are not tied to Insign, Upsign and Dcsign by any check here; a
        /// certificate string and its signature bytes can be set or left null separately.
        /// </summary>
        private string _Incert = default(string);
		public string Incert
		{
			get{ return _Incert;}
			set{ _Incert=value;}
		}

        private string _Upcert = default(string);
		public string Upcert
		{
			get{ return _Upcert;}
			set{ _Upcert=value;}
		}

        private string _Dccert = default(string);
		public string Dccert
		{
			get{ return _Dccert;}
			set{ _Dccert=value;}
		}

        private string _Etc6 = default(string);
		public string Etc6
		{
			get{ return _Etc6;}
			set{ _Etc6=value;}
		}

        private string _Etc7 = default(string);
		public string Etc7
		{
			get{ return _Etc7;}
			set{ _Etc7=value;}
		}

        private string _Etc8 = default(string);
		public string Etc8
		{
			get{ return _Etc8;}
			set{ _Etc8=value;}
		}

        private string _Etc9 = default(string);
		public string Etc9
		{
			get{ return _Etc9;}
			set{ _Etc9=value;}
		}

        private string _Etc10 = default(string);
		public string Etc10
		{
			get{ return _Etc10;}
			set{ _Etc10=value;}
		}

        private string _Shift = default(string);
		public string Shift
		{
			get{ return _Shift;}
			set{ _Shift=value;}
		}
    }
}
