/*
 * Holds one record as a flat set of settable properties: two long values and twenty-six strings.
 * The properties only store and return what they are given, with no parsing, trimming or checks,
 * so date-like and code-like values stay in whatever text form the source supplied. An instance is
 * either built empty and filled by hand, or filled from a data reader by handing itself and the
 * reader to DataReaderEx.SetProperties.
 */
using System.Data;

namespace lanviNix
{

	public class SsPetModel
	{

        /// <summary>
        /// Auto and Itauto are the only numeric properties and read 0 until set, while every string
        /// property reads null until set.
        /// </summary>
        private long _Auto;
		public long Auto
		{
			get
			{
				return _Auto;
			}
			set
			{
				_Auto = value;
			}
		}
        private long _Itauto;
		public long Itauto
		{
			get
			{
				return _Itauto;
			}
			set
			{
				_Itauto = value;
			}
		}
        /// <summary>
        /// Ymd, Ibymd and Ctime are plain strings here, so any ordering or comparison of them is
        /// text-based unless a caller converts them.
        /// </summary>
        private string _Ymd;
		public string Ymd
		{
			get
			{
				return _Ymd;
			}
			set
			{
				_Ymd = value;
			}
		}
        private string _Chart;
		public string Chart
		{
			get
			{
				return _Chart;
			}
			set
			{
				_Chart = value;
			}
		}
        private string _Yuhyung;
		public string Yuhyung
		{
			get
			{
				return _Yuhyung;
			}
			set
			{
				_Yuhyung = value;
			}
		}
        private string _Suname;
		public string Suname
		{
			get
			{
				return _Suname;
			}
			set
			{
				_Suname = value;
			}
		}
        private string _Check;
		public string Check
		{
			get
			{
				return _Check;
			}
			set
			{
				_Check = value;
			}
		}
        private string _Nai;
		public string Nai
		{
			get
			{
				return _Nai;
			}
			set
			{
				_Nai = value;
			}
		}
        private string _Sex;
		public string Sex
		{
			get
			{
				return _Sex;
			}
			set
			{
				_Sex = value;
			}
		}
        private string _Jumin;
		public string Jumin
		{
			get
			{
				return _Jumin;
			}
			set
			{
				_Jumin = value;
			}
		}
        private string _Jinchal;
		public string Jinchal
		{
			get
			{
				return _Jinchal;
			}
			set
			{
				_Jinchal = value;
			}
		}
        private string _Tel;
		public string Tel
		{
			get
			{
				return _Tel;
			}
			set
			{
				_Tel = value;
			}
		}
        private string _Bs;
		public string Bs
		{
			get
			{
				return _Bs;
			}
			set
			{
				_Bs = value;
			}
		}
        private string _Juso;
		public string Juso
		{
			get
			{
				return _Juso;
			}
			set
			{
				_Juso = value;
			}
		}
        private string _Ibymd;
		public string Ibymd
		{
			get
			{
				return _Ibymd;
			}
			set
			{
				_Ibymd = value;
			}
		}
        private string _Jindan;
		public string Jindan
		{
			get
			{
				return _Jindan;
			}
			set
			{
				_Jindan = value;
			}
		}
        private string _Jungsang;
		public string Jungsang
		{
			get
			{
				return _Jungsang;
			}
			set
			{
				_Jungsang = value;
			}
		}
        private string _Sayu;
		public string Sayu
		{
			get
			{
				return _Sayu;
			}
			set
			{
				_Sayu = value;
			}
		}
        private string _Ctime;
		public string Ctime
		{
			get
			{
				return _Ctime;
			}
			set
			{
				_Ctime = value;
			}
		}
        private string _Jisija;
		public string Jisija
		{
			get
			{
				return _Jisija;
			}
			set
			{
				_Jisija = value;
			}
		}
        private string _Suhengja;
		public string Suhengja
		{
			get
			{
				return _Suhengja;
			}
			set
			{
				_Suhengja = value;
			}
		}
        private string _Username;
		public string Username
		{
			get
			{
				return _Username;
			}
			set
			{
				_Username = value;
			}
		}
        private string _Sign;
		public string Sign
		{
			get
			{
				return _Sign;
			}
			set
			{
				_Sign = value;
			}
		}
        /// <summary>
        /// Etc1 to Etc5 are five further string slots with the same plain get and set as the rest.
        /// </summary>
        private string _Etc1;
		public string Etc1
		{
			get
			{
				return _Etc1;
			}
			set
			{
				_Etc1 = value;
			}
		}
        private string _Etc2;
		public string Etc2
		{
			get
			{
				return _Etc2;
			}
			set
			{
				_Etc2 = value;
			}
		}
        private string _Etc3;
		public string Etc3
		{
			get
			{
				return _Etc3;
			}
			set
			{
				_Etc3 = value;
			}
		}
        private string _Etc4;
		public string Etc4
		{
			get
			{
				return _Etc4;
			}
			set
			{
				_Etc4 = value;
			}
		}
        private string _Etc5;
		public string Etc5
		{
			get
			{
				return _Etc5;
			}
			set
			{
				_Etc5 = value;
			}
		}
		/// <summary>
		/// Leaves every property at its default, for callers that assign values one by one.
		/// </summary>
		public SsPetModel()
		{

		}
		/// <summary>
		/// Passes this instance and the reader to SetProperties with the type given explicitly as
		/// SsPetModel. In this code readers reach such constructors after Read() has returned true,
		/// as in TabletCallData.GetModel, so the current row is the one used.
		/// </summary>
		public SsPetModel(IDataReader dr)
		{
            ConvenientLib.Common.Sqls.DataReaderEx.SetProperties<SsPetModel>(this, dr);
        }
    }
}
