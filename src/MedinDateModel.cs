/*
 * Holds one record as twelve string values and one integer, each behind a plain get/set property
 * over a private backing field with no checks, and fills itself from an IDataReader by handing
 * itself and the reader to DataReaderEx.SetProperties.
 */
using System.Data;
using ConvenientLib.Common.Sqls;

namespace lanviNix
{
	public class MedinDateModel
	{
		private string _Saup;
		private string _Weibgu;
		private string _Chart;
		private string _Yuhyung;
		private string _Jinchal;
		private string _Ymd;
		private string _Sungilyun;
		private string _Sungtoyeo;
		/// <summary>
		/// Chongto is the only int member, so when nothing is assigned to it, it reads as 0 rather
		/// than null.
		/// </summary>
		private int _Chongto;
		private string _Eymd;
		private string _Etc1;
		private string _Etc2;
		private string _Etc3;
		public string Saup
		{
			get {return _Saup;}
			set {_Saup=value;}
		}
		public string Weibgu
		{
			get {return _Weibgu;}
			set {_Weibgu=value;}
		}
		public string Chart
		{
			get {return _Chart;}
			set {_Chart=value;}
		}
		public string Yuhyung
		{
			get {return _Yuhyung;}
			set {_Yuhyung=value;}
		}
		/// <summary>
		/// 진찰
		/// </summary>
		public string Jinchal
		{
			get {return _Jinchal;}
			set {_Jinchal=value;}
		}
		public string Ymd
		{
			get {return _Ymd;}
			set {_Ymd=value;}
		}
		public string Sungilyun
		{
			get {return _Sungilyun;}
			set {_Sungilyun=value;}
		}
		public string Sungtoyeo
		{
			get {return _Sungtoyeo;}
			set {_Sungtoyeo=value;}
		}
		public int Chongto
		{
			get {return _Chongto;}
			set {_Chongto=value;}
		}
		public string Eymd
		{
			get {return _Eymd;}
			set {_Eymd=value;}
		}
		public string Etc1
		{
			get {return _Etc1;}
			set {_Etc1=value;}
		}
		public string Etc2
		{
			get {return _Etc2;}
			set {_Etc2=value;}
		}
		public string Etc3
		{
			get {return _Etc3;}
			set {_Etc3=value;}
		}


		/// <summary>
		/// This is the only constructor, so there is no parameterless one and an instance can be
		/// made only from an IDataReader. Any backing field that the SetProperties call does not
		/// assign keeps its default: null for the strings and 0 for Chongto.
		/// </summary>
		public MedinDateModel(IDataReader dr)
		{
			DataReaderEx.SetProperties(this, dr);
		}	
	}
}
