/*
 * Carries one list entry as eleven text values, filled by property setters or by passing a data
 * reader to the second constructor, which hands the instance and the reader to
 * DataReaderEx.SetProperties.
 */
using ConvenientLib.Common.Sqls;
using System;
using System.Data;

namespace lanviNix
{
	public class EmrFormListModel
	{
		/// <summary>
		/// Every field is a string and starts as null; nothing here converts Index or any other
		/// value to a number, so callers parse as needed.
		/// </summary>
		private string _Index;
		private string _Code;
		private string _Name;
		private string _Essentiality;
		private string _Deficiency;
		private string _Fidelity;
		private string _Etc1;
		private string _Etc2;
		private string _Etc3;
		private string _Etc4;
		private string _Etc5;

		public string Index { get { return _Index; } set { _Index = value; } }
		public string Code { get { return _Code; } set { _Code = value; } }
		public string Name { get { return _Name; } set { _Name = value; } }
		public string Essentiality { get { return _Essentiality; } set { _Essentiality = value; } }
		public string Deficiency { get { return _Deficiency; } set { _Deficiency = value; } }
		public string Fidelity { get { return _Fidelity; } set { _Fidelity = value; } }
		public string Etc1 { get { return _Etc1; } set { _Etc1 = value; } }
		public string Etc2 { get { return _Etc2; } set { _Etc2 = value; } }
		public string Etc3 { get { return _Etc3; } set { _Etc3 = value; } }
		public string Etc4 { get { return _Etc4; } set { _Etc4 = value; } }
		public string Etc5 { get { return _Etc5; } set { _Etc5 = value; } }

		public EmrFormListModel() { }

		/// <summary>
		/// As in DrModel, this constructor neither reads ahead nor closes the reader.
		/// </summary>
		public EmrFormListModel(IDataReader dr)
		{
			DataReaderEx.SetProperties<EmrFormListModel>(this, dr);
		}
	}
}
