/*
 * Holds one record as plain mutable state: a set of private fields, each exposed through a get/set
 * property that reads or writes it with no checks, conversion or change notice. An instance is
 * either built empty and filled by assigning properties, or built from an IDataReader. In the
 * second case, filling it is handed entirely to DataReaderEx.SetProperties from
 * ConvenientLib.Common.Sqls. No member depends on another, so properties may be set in any order.
 */
using ConvenientLib.Common.Sqls;

namespace lanviNix
{
	public class PsyGroupTherapyModel
	{
		/// <summary>
		/// Backing fields start at the type defaults when the parameterless constructor is used: 0
		/// for the double and int fields, null for every string and byte array field.
		/// </summary>
		private double _Auto;
		private string _Gubun;
		private string _Cancel;
		private string _Ymd;
		private int _Dup;
		private string _Stime;
		private string _Etime;
		private string _Jinchal;
		private string _Groupindex;
		private string _Group;
		private string _Groupname;
		private string _Place;
		private string _Host;
		private string _Assistant;
		private string _Program;
		private string _Theme;
		private string _Content;
		private string _Contentrtf;
		private string _Persons;
		private string _Indate;
		private string _Username;
		private string _Update;
		private string _Updateuser;
		private string _Cadate;
		private string _Canceluser;
		private string _Etc1;
		private string _Etc2;
		private string _Etc3;
		private string _Etc4;
		private string _Etc5;
		private string _Docdate;
		private string _Docuser;
		/// <summary>
		/// These four byte array fields are stored by reference, so the model keeps whatever array
		/// instance it is given.
		/// </summary>
		private byte[] _Insign;
		private byte[] _Docsign;
		private byte[] _Upsign;
		private byte[] _Dcsign;
		private string _Incert;
		private string _Doccert;
		private string _Upcert;
		private string _Dccert;
		private string _Etc6;
		private string _Etc7;
		private string _Etc8;
		private string _Etc9;
		private string _Etc10;
		private string _JinchalMyung;

		/// <summary>
		/// Every property below is a direct pass-through to its backing field. A value read back is
		/// exactly the value last assigned, including null, empty or otherwise unchecked text.
		/// </summary>
		public double Auto { get { return this._Auto; } set { this._Auto = value; } }
		public string Gubun { get { return this._Gubun; } set { this._Gubun = value; } }
		public string Cancel { get { return this._Cancel; } set { this._Cancel = value; } }
		public string Ymd { get { return this._Ymd; } set { this._Ymd = value; } }
		/// <summary>
		/// Dup is the only int and Auto the only double; all remaining scalar values are kept as
		/// strings, so any numeric or date meaning in them is left to the code that reads them.
		/// </summary>
		public int Dup { get { return this._Dup; } set { this._Dup = value; } }
		public string Stime { get { return this._Stime; } set { this._Stime = value; } }
		public string Etime { get { return this._Etime; } set { this._Etime = value; } }
		public string Jinchal { get { return this._Jinchal; } set { this._Jinchal = value; } }
		public string Groupindex { get { return this._Groupindex; } set { this._Groupindex = value; } }
		public string Group { get { return this._Group; } set { this._Group = value; } }
		public string Groupname { get { return this._Groupname; } set { this._Groupname = value; } }
		public string Place { get { return this._Place; } set { this._Place = value; } }
		public string Host { get { return this._Host; } set { this._Host = value; } }
		public string Assistant { get { return this._Assistant; } set { this._Assistant = value; } }
		public string Program { get { return this._Program; } set { this._Program = value; } }
		public string Theme { get { return this._Theme; } set { this._Theme = value; } }
		public string Content { get { return this._Content; } set { this._Content = value; } }
		public string Contentrtf { get { return this._Contentrtf; } set { this._Contentrtf = value; } }
		public string Persons { get { return this._Persons; } set { this._Persons = value; } }
		public string Indate { get { return this._Indate; } set { this._Indate = value; } }
		public string Username { get { return this._Username; } set { this._Username = value; } }
		public string Update { get { return this._Update; } set { this._Update = value; } }
		public string Updateuser { get { return this._Updateuser; } set { this._Updateuser = value; } }
		public string Cadate { get { return this._Cadate; } set { this._Cadate = value; } }
		public string Canceluser { get { return this._Canceluser; } set { this._Canceluser = value; } }
		public string Etc1 { get { return this._Etc1; } set { this._Etc1 = value; } }
		public string Etc2 { get { return this._Etc2; } set { this._Etc2 = value; } }
		public string Etc3 { get { return this._Etc3; } set { this._Etc3 = value; } }
		public string Etc4 { get { return this._Etc4; } set { this._Etc4 = value; } }
		public string Etc5 { get { return this._Etc5; } set { this._Etc5 = value; } }
		public string Docdate { get { return this._Docdate; } set { this._Docdate = value; } }
		public string Docuser { get { return this._Docuser; } set { this._Docuser = value; } }
		/// <summary>
		/// The getter hands out the stored array itself, not a copy, so a caller who changes its
		/// bytes changes the model's data as well.
		/// </summary>
		public byte[] Insign { get { return this._Insign; } set { this._Insign = value; } }
		public byte[] Docsign { get { return this._Docsign; } set { this._Docsign = value; } }
		public byte[] Upsign { get { return this._Upsign; } set { this._Upsign = value; } }
		public byte[] Dcsign { get { return this._Dcsign; } set { this._Dcsign = value; } }
		public string Incert { get { return this._Incert; } set { this._Incert = value; } }
		public string Doccert { get { return this._Doccert; } set { this._Doccert = value; } }
		public string Upcert { get { return this._Upcert; } set { this._Upcert = value; } }
		public string Dccert { get { return this._Dccert; } set { this._Dccert = value; } }
		public string Etc6 { get { return this._Etc6; } set { this._Etc6 = value; } }
		public string Etc7 { get { return this._Etc7; } set { this._Etc7 = value; } }
		public string Etc8 { get { return this._Etc8; } set { this._Etc8 = value; } }
		public string Etc9 { get { return this._Etc9; } set { this._Etc9 = value; } }
		public string Etc10 { get { return this._Etc10; } set { this._Etc10 = value; } }
		/// <summary>
		/// JinchalMyung is written in expanded form but behaves exactly like the one-line
		/// properties above.
		/// </summary>
		public string JinchalMyung
		{
			get
			{
				return this._JinchalMyung;
			}
			set
			{
				this._JinchalMyung = value;
			}
		}
		/// <summary>
		/// Leaves every field at its default, so callers must assign the properties they need;
		/// reading an unassigned string property returns null.
		/// </summary>
		public PsyGroupTherapyModel()
		{

		}

		/// <summary>
		/// Builds the model from the current state of the supplied reader. This constructor does no
		/// work of its own beyond the single call below.
		/// </summary>
		public PsyGroupTherapyModel(System.Data.IDataReader dr)
		{
			// Passes this instance, typed as PsyGroupTherapyModel, together with the reader, so
			// the helper fills this object in place rather than returning a new one; any exception
			// it raises propagates out of the constructor.
			DataReaderEx.SetProperties<PsyGroupTherapyModel>(this, dr);
		}
	}
}
