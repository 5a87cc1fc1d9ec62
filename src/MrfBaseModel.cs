/*
 * Holds a Gubun value with L, M and S strings and a Dup string for each, all read from a data row.
 */
using ConvenientLib.Common.Sqls;
using System.Data;

namespace lanviNix
{
	public class MrfBaseModel
	{
		private string _Gubun;
		private string _L;
		private string _M;
		private string _S;
		private string _LDup;
		private string _MDup;
		private string _SDup;
		public string Gubun { get => _Gubun; set => _Gubun = value; }
		public string L { get => _L; set => _L = value; }
		public string M { get => _M; set => _M = value; }
		public string S { get => _S; set => _S = value; }
		public string LDup { get => _LDup; set => _LDup = value; }
		public string MDup { get => _MDup; set => _MDup = value; }
		public string SDup { get => _SDup; set => _SDup = value; }

		/// <summary>
		/// The only constructor needs a reader, so new MrfBaseModel() with no arguments does not
		/// compile.
		/// </summary>
		public MrfBaseModel(IDataReader dr)
		{
			this.SetProperties(dr);
		}

	}
}
