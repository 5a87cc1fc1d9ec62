/*
 * Loads the nmsgdis rows whose ndis_symd to ndis_eymd span includes ymd for the jumin of the
 * chart's WjData model.
 */
using MySql.Data.MySqlClient;
using System.Collections.Generic;

namespace lanviNix
{
	public class NmsgdisRepository
	{
		public static List<NmsgdisModel> GetList(string chart, string ymd)
		{
			var lstModel = new List<NmsgdisModel>();
			// A null jumin or ymd becomes an empty string before escaping.
			var jumin = MySqlHelper.EscapeString(WjData.GetModel(chart).jumin ?? "");
			ymd = MySqlHelper.EscapeString(ymd ?? "");

			var sql = $@" 
SELECT ndis_eymd, ndis_index, ndis_symd, ndis_specialkiho, ndis_gongsang, ndis_number, ndis_skcode1, ndis_skcode2 FROM nmsgdis 
WHERE ndis_jumin = '{jumin}'
AND ndis_symd <= '{ymd}'
AND ndis_eymd >= '{ymd}' ";

			using (MySqlDataReader dr = modCommon.MyReader(modCommon.myCon, sql, modCommon.WSREC.DBDir))
			{
				// One model per row; no match returns an empty list.
				while (dr.Read())
				{
					var model = new NmsgdisModel(dr);
					lstModel.Add(model);
				}
			}

			return lstModel;
		}
	}
}
