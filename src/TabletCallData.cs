/*
 * Writes and reads rows of the tablet_call table through modCommon, passing "emr" where other
 * files pass WSREC.DBDir. Replace writes one row from a TabletCallModel. GetModel returns a row
 * for this machine flagged with tc_to = 1, but only while that row is under ten seconds old.
 * Delete removes this machine's flagged rows. GetModel and Delete filter on
 * Environment.MachineName, while Replace takes tc_computer from the model it is given. Every value
 * goes into the SQL text through modCommon.SqlStr.
 */
using MySql.Data.MySqlClient;
using System;
using System.Data;
using ConvenientLib.Common.Sqls;

namespace lanviNix
{
    public class TabletCallData
    {
        private const string TABLE_NAME = "tablet_call";

        /// <summary>
        /// MySQL REPLACE removes any row clashing on a unique key before inserting. tc_date and
        /// tc_to are not set here, so the new row gets their column defaults rather than the old
        /// values.
        /// </summary>
        public static void Replace(TabletCallModel tabletCall)
        {
            string QUERY = string.Format(@"
REPLACE {0} SET 
  tc_computer = '{1}'
, tc_chart = '{2}'
, tc_ymd = '{3}'
, tc_yuhyung = '{4}'
, tc_jinchal = '{5}' ", TABLE_NAME, modCommon.SqlStr(tabletCall.Computer),
                modCommon.SqlStr(tabletCall.Chart),
                modCommon.SqlStr(tabletCall.Ymd),
                modCommon.SqlStr(tabletCall.Yuhyung),
                modCommon.SqlStr(tabletCall.Jinchal)
                );
            modCommon.My_EXECUTE(modCommon.myCon, QUERY, "emr");
        }

        public static TabletCallModel GetModel()
        {
            // Example: with tc_date at 12:00:00, a call at 12:00:09 sees 12:00:10 > NOW() and gets
            // the row; from 12:00:10 on it does not.
            string QUERY = string.Format(@"
SELECT * FROM {0}
WHERE tc_computer = '{1}'
AND tc_to = 1
AND DATE_ADD(tc_date, INTERVAL 10 SECOND) > NOW() ", TABLE_NAME, modCommon.SqlStr(Environment.MachineName));

            using (MySqlDataReader dr = modCommon.MyReader(modCommon.myCon, QUERY, "emr"))
            {
                // Returns null when no row qualifies. With several qualifying rows, only the first
                // one read is used, and the query sets no order.
                return dr.Read() ? new TabletCallModel(dr) : null;
            }
        }

        public static bool Delete()
        {
            string QUERY = string.Format(@"
DELETE FROM {0}
WHERE tc_computer = '{1}'
AND tc_to = 1 ", TABLE_NAME, modCommon.SqlStr(Environment.MachineName));

            modCommon.My_EXECUTE(modCommon.myCon, QUERY, "emr");
            // Returns true once My_EXECUTE comes back, whether or not any rows matched.
            return true;
        }
    }

    /// <summary>
    /// Carries one tablet_call row. Date and To are the only properties that are not strings.
    /// </summary>
    public class TabletCallModel
    {
        private string _Computer;
        public string Computer
        {
            get
            {
                return _Computer;
            }
            set
            {
                _Computer = value;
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

        private DateTime _Date;
        public DateTime Date
        {
            get
            {
                return _Date;
            }
            set
            {
                _Date = value;
            }
        }

        private int _To;
        public int To
        {
            get
            {
                return _To;
            }
            set
            {
                _To = value;
            }
        }

        public TabletCallModel()
        {
            // do nothing
        }
        
        /// <summary>
        /// Fills the properties from the reader's current row through DataReaderEx.SetProperties.
        /// </summary>
        public TabletCallModel(IDataReader dr)
        {
            DataReaderEx.SetProperties(this, dr);
        }

    }

}
