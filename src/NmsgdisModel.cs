/*
 * Holds one record of 34 string values. Each value sits behind a plain get/set property over a
 * private backing field, with no checks or conversions, so any value, including null, is stored
 * exactly as given. An instance comes either empty from the parameterless constructor or from an
 * IDataReader through DataReaderEx.SetProperties, the same path MedinDateModel uses. Repeated
 * values are fixed numbered slots rather than collections: five Skcode properties, fourteen Jymd
 * properties and five Etc properties, each reached by its own name.
 */
using System;
using System.Data;
using ConvenientLib.Common.Sqls;

namespace lanviNix
{
	public class NmsgdisModel
	{
		private string _Index;
		private string _Jumin;
		private string _Symd;
		private string _Eymd;
		private string _Suname;
		private string _Specialkiho;
		private string _Gongsang;
		private string _Jongbl;
		private string _Number;
		/// <summary>
		/// Skcode1 to Skcode5 are a fixed set of five separate slots. A sixth value has no place in
		/// this model, and code that walks these slots must name each property in turn.
		/// </summary>
		private string _Skcode1;
		private string _Skcode2;
		private string _Skcode3;
		private string _Skcode4;
		private string _Skcode5;
		/// <summary>
		/// Jymd01 to Jymd14 use two-digit suffixes, so their names sort in numeric order as text,
		/// for example Jymd02 before Jymd10. Any slot that is never assigned stays null.
		/// </summary>
		private string _Jymd01;
		private string _Jymd02;
		private string _Jymd03;
		private string _Jymd04;
		private string _Jymd05;
		private string _Jymd06;
		private string _Jymd07;
		private string _Jymd08;
		private string _Jymd09;
		private string _Jymd10;
		private string _Jymd11;
		private string _Jymd12;
		private string _Jymd13;
		private string _Jymd14;
		/// <summary>
		/// This class has five Etc slots, while MedinDateModel has three. The two classes share the
		/// names Eymd and Etc1 to Etc3 but are separate types with no common base, so a value does
		/// not carry over from one to the other on its own.
		/// </summary>
		private string _Etc1;
		private string _Etc2;
		private string _Etc3;
		private string _Etc4;
		private string _Etc5;
		private string _Enctype;
		public string Index
		{
			get { return _Index; }
			set { _Index = value; }
		}
		public string Jumin
		{
			get { return _Jumin; }
			set { _Jumin = value; }
		}
		public string Symd
		{
			get { return _Symd; }
			set { _Symd = value; }
		}
		public string Eymd
		{
			get { return _Eymd; }
			set { _Eymd = value; }
		}
		public string Suname
		{
			get { return _Suname; }
			set { _Suname = value; }
		}
		public string Specialkiho
		{
			get { return _Specialkiho; }
			set { _Specialkiho = value; }
		}
		public string Gongsang
		{
			get { return _Gongsang; }
			set { _Gongsang = value; }
		}
		public string Jongbl
		{
			get { return _Jongbl; }
			set { _Jongbl = value; }
		}
		public string Number
		{
			get { return _Number; }
			set { _Number = value; }
		}
		public string Skcode1
		{
			get { return _Skcode1; }
			set { _Skcode1 = value; }
		}
		public string Skcode2
		{
			get { return _Skcode2; }
			set { _Skcode2 = value; }
		}
		public string Skcode3
		{
			get { return _Skcode3; }
			set { _Skcode3 = value; }
		}
		public string Skcode4
		{
			get { return _Skcode4; }
			set { _Skcode4 = value; }
		}
		public string Skcode5
		{
			get { return _Skcode5; }
			set { _Skcode5 = value; }
		}
		public string Jymd01
		{
			get { return _Jymd01; }
			set { _Jymd01 = value; }
		}
		public string Jymd02
		{
			get { return _Jymd02; }
			set { _Jymd02 = value; }
		}
		public string Jymd03
		{
			get { return _Jymd03; }
			set { _Jymd03 = value; }
		}
		public string Jymd04
		{
			get { return _Jymd04; }
			set { _Jymd04 = value; }
		}
		public string Jymd05
		{
			get { return _Jymd05; }
			set { _Jymd05 = value; }
		}
		public string Jymd06
		{
			get { return _Jymd06; }
			set { _Jymd06 = value; }
		}
		public string Jymd07
		{
			get { return _Jymd07; }
			set { _Jymd07 = value; }
		}
		public string Jymd08
		{
			get { return _Jymd08; }
			set { _Jymd08 = value; }
		}
		public string Jymd09
		{
			get { return _Jymd09; }
			set { _Jymd09 = value; }
		}
		public string Jymd10
		{
			get { return _Jymd10; }
			set { _Jymd10 = value; }
		}
		public string Jymd11
		{
			get { return _Jymd11; }
			set { _Jymd11 = value; }
		}
		public string Jymd12
		{
			get { return _Jymd12; }
			set { _Jymd12 = value; }
		}
		public string Jymd13
		{
			get { return _Jymd13; }
			set { _Jymd13 = value; }
		}
		public string Jymd14
		{
			get { return _Jymd14; }
			set { _Jymd14 = value; }
		}
		public string Etc1
		{
			get { return _Etc1; }
			set { _Etc1 = value; }
		}
		public string Etc2
		{
			get { return _Etc2; }
			set { _Etc2 = value; }
		}
		public string Etc3
		{
			get { return _Etc3; }
			set { _Etc3 = value; }
		}
		public string Etc4
		{
			get { return _Etc4; }
			set { _Etc4 = value; }
		}
		public string Etc5
		{
			get { return _Etc5; }
			set { _Etc5 = value; }
		}
		public string Enctype
		{
			get { return _Enctype; }
			set { _Enctype = value; }
		}

		/// <summary>
		/// Leaves all 34 backing fields null until the caller assigns the properties it needs.
		/// </summary>
		public NmsgdisModel()
		{
		}
		/// <summary>
		/// Any backing field that the SetProperties call does not assign stays null.
		/// </summary>
		public NmsgdisModel(IDataReader dr)
		{
			DataReaderEx.SetProperties(this, dr);
		}
	}
}
