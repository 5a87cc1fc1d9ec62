/*
 * Builds one flat record from a DataRow whose columns are named with an "ec_" prefix. Each lookup
 * goes through the item delegate, which yields null when the row's table lacks the column. Text
 * fields are coerced to trimmed strings that are never null. The two numeric fields become
 * doubles, and the binary column is kept as a raw byte array. A populated instance is told apart
 * from default(EMRCertModel) by hasData.
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
	/// <summary>
	/// Mutable value type, so assigning or passing it copies every field, including the reference
	/// to the decryption array.
	/// </summary>
	public struct EMRCertModel
	{
		/// <summary>
		/// Filled from ec_auto; 0 when the column is absent, because the Visual Basic conversion of
		/// Nothing to Double gives 0.
		/// </summary>
		public double auto;

		public string date;

		public string saup;

		public string weibgu;

		public string index;

		public string code;

		public string ymd;

		public string chart;

		public string jinchal;

		public string check;

		public double eauto;

		public string suname;

		public string sex;

		public string age;

		public string bscode;

		public string program;

		public string user;

		public string computer;

		public string username;

		public string type;

		public string status;

		public string cert;

		/// <summary>
		/// Only field that keeps the column's raw object. It is null when the column is absent or
		/// holds DBNull.
		/// </summary>
		public byte[] decryption;

		public string encryption;

		public string ecuser;

		public string ecdate;

		public string eccert;

		public string dc;

		public string dcuser;

		public string dcdate;

		public string dccert;

		public string etc1;

		public string etc2;

		public string etc3;

		public string etc4;

		public string etc5;

		/// <summary>
		/// No column feeds this field in the constructor, so after construction it stays null until
		/// other code assigns it.
		/// </summary>
		public string xml;

		/// <summary>
		/// False in a default instance and true after the DataRow constructor, so callers can tell
		/// a real row from an empty struct.
		/// </summary>
		public bool hasData;

		public EMRCertModel(DataRow dRc)
		{
			checked
			{
				// A struct constructor must assign every field before the body ends; zeroing first
				// covers xml and keeps the rest predictable.
				this = default(EMRCertModel);
				// Returns null when the column name is missing from the row's table, so optional
				// columns need no separate check. A present column returns its raw value, which
				// can still be DBNull.Value.
				Func<object, object> item = (object colNm) => (!dRc.Table.Columns.Contains(Conversions.ToString(colNm))) ? ((string)null) : RuntimeHelpers.GetObjectValue(dRc[Conversions.ToString(colNm)]);
				// Turns DBNull into null and passes any other value through unchanged. Only the
				// byte array field uses it; the string fields get the same effect from
				// concatenation.
				Func<object, object> func = delegate(object data)
				{
					object result;
					if (Information.IsDBNull(RuntimeHelpers.GetObjectValue(data)))
					{
						result = null;
					}
					else
					{
						object objectValue = RuntimeHelpers.GetObjectValue(data);
						result = RuntimeHelpers.GetObjectValue(objectValue);
					}
					return result;
				};
				// Not routed through func, so only an absent column maps to 0 here; a stored 12
				// yields 12.0.
				auto = Conversions.ToDouble(item.Invoke("ec_auto"));
				// Visual Basic concatenation with "" treats Nothing and DBNull as empty text, so
				// the result is never null. For example, "  2301 " becomes "2301" after Trim, and
				// a missing column gives "".
				date = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_date"), "")));
				saup = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_saup"), "")));
				weibgu = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_weibgu"), "")));
				index = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_index"), "")));
				code = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_code"), "")));
				ymd = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_ymd"), "")));
				chart = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_chart"), "")));
				jinchal = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_jinchal"), "")));
				check = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_check"), "")));
				// Converted the same way as auto: an absent column gives 0.
				eauto = Conversions.ToDouble(item.Invoke("ec_eauto"));
				suname = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_suname"), "")));
				sex = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_sex"), "")));
				age = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_age"), "")));
				bscode = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_bscode"), "")));
				program = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_program"), "")));
				user = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_user"), "")));
				computer = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_computer"), "")));
				username = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_username"), "")));
				type = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_type"), "")));
				status = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_status"), "")));
				cert = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_cert"), "")));
				// A missing column or DBNull gives null; any other stored value must already be a
				// byte array, or the cast throws.
				decryption = (byte[])func.Invoke(item.Invoke("ec_decryption"));
				encryption = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_encryption"), "")));
				ecuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_ecuser"), "")));
				ecdate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_ecdate"), "")));
				eccert = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_eccert"), "")));
				dc = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_dc"), "")));
				dcuser = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_dcuser"), "")));
				dcdate = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_dcdate"), "")));
				dccert = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_dccert"), "")));
				etc1 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_etc1"), "")));
				etc2 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_etc2"), "")));
				etc3 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_etc3"), "")));
				etc4 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_etc4"), "")));
				etc5 = Strings.Trim(Conversions.ToString(Operators.ConcatenateObject(item.Invoke("ec_etc5"), "")));
				// Set last, so it is only true once every assignment above has finished without an
				// exception.
				hasData = true;
			}
		}
	}
}
