/*
 * Holds one row of decimal and text values as a flat data object, filled either through its
 * property setters or by passing a data reader to the second constructor. That constructor hands
 * the new instance and the reader to DataReaderEx.SetProperties and does nothing else, so the
 * mapping of reader columns to properties happens there. The properties add no checks or
 * conversions.
 */
using ConvenientLib.Common.Sqls;
using System.Data;

namespace lanviNix
{
	public class DrModel
	{
		/// <summary>
		/// Text fields start as null and decimal fields as 0 until assigned, so an unset decimal
		/// cannot be told apart from a stored zero.
		/// </summary>
		private string _Code;
		private string _Ymd;
		private string _Ycode;
		private string _Skcode;
		private string _Myung;
		private string _Ibsu;
		private decimal _Sjumsu;
		private decimal _Jjumsu;
		private decimal _Pcent;
		private decimal _Avg;
		private decimal _Down;
		private decimal _Up;
		private decimal _Jumdanga;
		private decimal _Ljumdanga;
		private decimal _Bokumak;
		private decimal _Boninkumak;
		private string _Username;
		private decimal _Yul;

		/// <summary>
		/// Most names here repeat a field above with an O prefix; Ojumsu has no unprefixed match,
		/// Mjumdanga is declared only in this block, and Sjumsu and Jjumsu have no O form.
		/// </summary>
		private decimal _Ojumsu;
		private decimal _Opcent;
		private decimal _Oavg;
		private decimal _Odown;
		private decimal _Oup;
		private decimal _Ojumdanga;
		private decimal _Oljumdanga;
		private decimal _Obokumak;
		private decimal _Oboninkumak;
		private decimal _Mjumdanga;
		private decimal _Omjumdanga;
		private decimal _Oyul;

		/// <summary>
		/// Each property reads and writes its backing field directly, so any value, including null
		/// text or a negative decimal, is stored exactly as given.
		/// </summary>
		public string Code { get { return _Code; } set { _Code = value; } }
		public string Ymd { get { return _Ymd; } set { _Ymd = value; } }
		public string Ycode { get { return _Ycode; } set { _Ycode = value; } }
		public string Skcode { get { return _Skcode; } set { _Skcode = value; } }
		public string Myung { get { return _Myung; } set { _Myung = value; } }
		public string Ibsu { get { return _Ibsu; } set { _Ibsu = value; } }
		public decimal Sjumsu { get { return _Sjumsu; } set { _Sjumsu = value; } }
		public decimal Jjumsu { get { return _Jjumsu; } set { _Jjumsu = value; } }
		public decimal Pcent { get { return _Pcent; } set { _Pcent = value; } }
		public decimal Avg { get { return _Avg; } set { _Avg = value; } }
		public decimal Down { get { return _Down; } set { _Down = value; } }
		public decimal Up { get { return _Up; } set { _Up = value; } }
		public decimal Jumdanga { get { return _Jumdanga; } set { _Jumdanga = value; } }
		public decimal Ljumdanga { get { return _Ljumdanga; } set { _Ljumdanga = value; } }
		public decimal Bokumak { get { return _Bokumak; } set { _Bokumak = value; } }
		public decimal Boninkumak { get { return _Boninkumak; } set { _Boninkumak = value; } }
		public string Username { get { return _Username; } set { _Username = value; } }
		public decimal Yul { get { return _Yul; } set { _Yul = value; } }

		public decimal Ojumsu { get { return _Ojumsu; } set { _Ojumsu = value; } }
		public decimal Opcent { get { return _Opcent; } set { _Opcent = value; } }
		public decimal Oavg { get { return _Oavg; } set { _Oavg = value; } }
		public decimal Odown { get { return _Odown; } set { _Odown = value; } }
		public decimal Oup { get { return _Oup; } set { _Oup = value; } }
		public decimal Ojumdanga { get { return _Ojumdanga; } set { _Ojumdanga = value; } }
		public decimal Oljumdanga { get { return _Oljumdanga; } set { _Oljumdanga = value; } }
		public decimal Obokumak { get { return _Obokumak; } set { _Obokumak = value; } }
		public decimal Oboninkumak { get { return _Oboninkumak; } set { _Oboninkumak = value; } }
		public decimal Mjumdanga { get { return _Mjumdanga; } set { _Mjumdanga = value; } }
		public decimal Omjumdanga { get { return _Omjumdanga; } set { _Omjumdanga = value; } }
		public decimal Oyul { get { return _Oyul; } set { _Oyul = value; } }

		public DrModel() { }

		/// <summary>
		/// The reader is passed on as received; this constructor neither calls Read on it nor
		/// closes it, so moving to a row and disposing the reader stay with the caller.
		/// </summary>
		public DrModel(IDataReader dr)
		{
			DataReaderEx.SetProperties<DrModel>(this, dr);
		}
	}
}
