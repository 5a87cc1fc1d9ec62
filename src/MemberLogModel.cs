/*
 * Holds one member log row: the log entry fields (Logauto through Logtext) followed by the member
 * record fields, including the Cert group, lock fields and ten spare Etc columns. Values are set
 * one by one after the parameterless constructor, or in one call from a data reader through
 * SetProperties.
 */
using ConvenientLib.Common.Sqls;
using System;
using System.Data;

namespace lanviNix
{
	public class MemberLogModel
	{
		/// <summary>
		/// Logauto and Logdatetime are value types, so the parameterless constructor leaves them at
		/// 0 and DateTime.MinValue rather than null; every other field starts as null.
		/// </summary>
		private long _Logauto;
		private DateTime _Logdatetime;
		private string _Loggubun;
		private string _Loguser;
		private string _Logcomputer;
		private string _Logsign;
		private string _Logtext;
		private string _Id;
		private string _Pass;
		private string _Jinchal;
		private string _Bu;
		private string _Name;
		private string _Jungji;
		private string _Part;
		/// <summary>
		/// Sign holds raw bytes, unlike every other member field, which is text.
		/// </summary>
		private byte[] _Sign;
		private string _Signpath;
		private string _Etc1;
		private string _Etc2;
		private string _Indate;
		private string _Pwdate;
		private string _Etc3;
		private string _Etc4;
		private string _Etc5;
		/// <summary>
		/// The Cert fields are plain strings, so nothing here checks their format, including
		/// Certsymd and Certeymd.
		/// </summary>
		private string _Certid;
		private string _Certpass;
		private string _Certdn;
		private string _Certssn;
		private string _Certstatus;
		private string _Certsymd;
		private string _Certeymd;
		private string _Certnumber;
		private string _Certdate;
		private string _Lock;
		private string _Lockdate;
		private string _Prevpass;
		private string _Ymd;
		private string _Inmanager;
		private string _Upmanager;
		private string _Etc6;
		private string _Etc7;
		private string _Etc8;
		private string _Etc9;
		private string _Etc10;
		/// <summary>
		/// The properties are bare wrappers with no checks; any value, null included, is stored as
		/// given.
		/// </summary>
		public long Logauto { get => _Logauto; set => _Logauto = value; }
		public DateTime Logdatetime { get => _Logdatetime; set => _Logdatetime = value; }
		public string Loggubun { get => _Loggubun; set => _Loggubun = value; }
		public string Loguser { get => _Loguser; set => _Loguser = value; }
		public string Logcomputer { get => _Logcomputer; set => _Logcomputer = value; }
		public string Logsign { get => _Logsign; set => _Logsign = value; }
		public string Logtext { get => _Logtext; set => _Logtext = value; }
		public string Id { get => _Id; set => _Id = value; }
		public string Pass { get => _Pass; set => _Pass = value; }
		public string Jinchal { get => _Jinchal; set => _Jinchal = value; }
		public string Bu { get => _Bu; set => _Bu = value; }
		public string Name { get => _Name; set => _Name = value; }
		public string Jungji { get => _Jungji; set => _Jungji = value; }
		public string Part { get => _Part; set => _Part = value; }
		public byte[] Sign { get => _Sign; set => _Sign = value; }
		public string Signpath { get => _Signpath; set => _Signpath = value; }
		public string Etc1 { get => _Etc1; set => _Etc1 = value; }
		public string Etc2 { get => _Etc2; set => _Etc2 = value; }
		public string Indate { get => _Indate; set => _Indate = value; }
		public string Pwdate { get => _Pwdate; set => _Pwdate = value; }
		public string Etc3 { get => _Etc3; set => _Etc3 = value; }
		public string Etc4 { get => _Etc4; set => _Etc4 = value; }
		public string Etc5 { get => _Etc5; set => _Etc5 = value; }
		/// <summary>
		/// Certpass is declared on the same line as Certid.
		/// </summary>
		public string Certid { get => _Certid; set => _Certid = value; }		public string Certpass { get => _Certpass; set => _Certpass = value; }
		public string Certdn { get => _Certdn; set => _Certdn = value; }
		public string Certssn { get => _Certssn; set => _Certssn = value; }
		public string Certstatus { get => _Certstatus; set => _Certstatus = value; }
		public string Certsymd { get => _Certsymd; set => _Certsymd = value; }
		public string Certeymd { get => _Certeymd; set => _Certeymd = value; }
		public string Certnumber { get => _Certnumber; set => _Certnumber = value; }
		public string Certdate { get => _Certdate; set => _Certdate = value; }
		public string Lock { get => _Lock; set => _Lock = value; }
		public string Lockdate { get => _Lockdate; set => _Lockdate = value; }
		public string Prevpass { get => _Prevpass; set => _Prevpass = value; }
		public string Ymd { get => _Ymd; set => _Ymd = value; }
		public string Inmanager { get => _Inmanager; set => _Inmanager = value; }
		public string Upmanager { get => _Upmanager; set => _Upmanager = value; }
		public string Etc6 { get => _Etc6; set => _Etc6 = value; }
		public string Etc7 { get => _Etc7; set => _Etc7 = value; }
		public string Etc8 { get => _Etc8; set => _Etc8 = value; }
		public string Etc9 { get => _Etc9; set => _Etc9 = value; }
		public string Etc10 { get => _Etc10; set => _Etc10 = value; }

		/// <summary>
		/// Leaves every property at its default so a caller can fill them one by one.
		/// </summary>
		public MemberLogModel()
		{
		}

		/// <summary>
		/// Fills the properties from the reader's current row through SetProperties, so the reader
		/// must already be on a row, for example after Read has returned true, as in the repository
		/// loop.
		/// </summary>
		public MemberLogModel(IDataReader dr)
		{
			this.SetProperties(dr);
		}

	}
}
