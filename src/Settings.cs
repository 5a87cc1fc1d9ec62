/*
 * Stores application settings in a local SQLite file, one table per value type, each row keyed by
 * a setting name string. SettingsQuery<T> opens the database in its constructor and creates the
 * table that matches T. Its GetValue and SetValue compare typeof(T) against a fixed set of types
 * and route to a matching private getter and setter. For any other T, no table is created, reads
 * give default(T) and writes do nothing. The Settings* classes below expose each setting as a
 * static property with a fixed key, which they pass to the GetValue and SetValue of their
 * SettingsBase parent.
 */
using ConvenientLib.Databases;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;

namespace lanviNix
{
    /// <summary>
    /// SQLite 설정 DB에 각 타입별로 데이터를 관리한다
    /// </summary>
    /// <typeparam name="T">이 설정이 관리할 타입</typeparam>
    public class SettingsQuery<T> : IDisposable
    {
        /// <summary>
        /// 설정 DB 객체
        /// </summary>
        private SQLiteDatabase _db;
        /// <summary>
        /// Table names are spliced into the SQL text rather than bound as parameters, so they must
        /// stay plain identifiers.
        /// </summary>
        private const string TEXTS_TABLE = "texts";
        private const string STRINGS_TABLE = "strings";
        private const string BOOLS_TABLE = "bools";
        private const string INTS_TABLE = "ints";
        /// <summary>
        /// This is the same table name as INTS_TABLE, so IntPtr and int settings share one table
        /// and one key namespace. Whichever create statement runs first fixes the declared key
        /// length, and SQLite does not enforce VARCHAR lengths in any case.
        /// </summary>
        private const string INTPTRS_TABLE = "ints";
        private const string BYTES_TABLE = "buffers";

        /// <summary>
        /// Doubles single quotes so a key can sit inside a single-quoted SQL literal; for example,
        /// it's becomes it''s. A null key stays null, and string interpolation then embeds it as
        /// the empty literal ''.
        /// </summary>
        private static string Quote(string text) => text?.Replace("'", "''");

        private void CreateTableOfTexts()
        {
            // The key is the primary key, so the REPLACE INTO writes below overwrite an existing
            // row instead of adding a second one.
            _db.Execute($@"
CREATE TABLE IF NOT EXISTS {TEXTS_TABLE}(
  key VARCHAR(30) NOT NULL,
  value TEXT NOT NULL,
  PRIMARY KEY (key)
)");
        }
        /// <summary>
        /// Text 설정 가져오기
        /// </summary>
        /// <param name="key">설정 키</param>
        /// <returns>값</returns>
        private string GetText(string key)
        {
            var dr = _db.GetDataReader($"SELECT value FROM {TEXTS_TABLE} WHERE key = '{Quote(key)}'");

            // A missing key reads as an empty string, the same as a stored empty value, so callers
            // cannot tell the two apart.
            return dr.Read() ? Conversions.ToString(dr["value"]) : "";
        }

        /// <summary>
        /// Text 설정 반영
        /// </summary>
        /// <param name="key">설정 키</param>
        /// <param name="value">값</param>
        private void SetText(string key, string value)
        {
            // Unlike most setters here, both key and value are bound as parameters. A null in
            // either is stored as an empty string because both columns are NOT NULL.
            _db.Execute($"REPLACE INTO {TEXTS_TABLE}(key, value) VALUES (@key, @value)", new[] {
                new SqlParameters("@key", key ?? ""), new SqlParameters("@value", value ?? "") });
        }

        private void CreateTableOfStrings()
        {
            _db.Execute($@"
CREATE TABLE IF NOT EXISTS {STRINGS_TABLE}(
  key VARCHAR(30) NOT NULL,
  value TEXT NOT NULL,
  PRIMARY KEY (key)
)");
        }

        private IEnumerable<string> GetStrings(string key)
        {
            var dr = _db.GetDataReader($"SELECT value FROM {STRINGS_TABLE} WHERE key = '{Quote(key)}'");

            // The value is stored as JSON array text, such as ["a","b"]. A missing key returns
            // null, not an empty sequence.
            return dr.Read() ?
                (IEnumerable<string>)Newtonsoft.Json.JsonConvert.DeserializeObject(Conversions.ToString(dr["value"]), typeof(IEnumerable<string>)) : null;
        }

        private void SetStrings(string key, IEnumerable<string> value)
        {
            // A null sequence serializes to the JSON text null, which GetStrings later
            // deserializes back to null.
            var ms_str = Newtonsoft.Json.JsonConvert.SerializeObject(value);

            _db.Execute($"REPLACE INTO {STRINGS_TABLE}(key, value) VALUES (@key, @value)", new[] {
                new SqlParameters("@key", key), new SqlParameters("@value", ms_str) });
        }

        private void CreateTableOfBools()
        {
            _db.Execute($@"
CREATE TABLE IF NOT EXISTS {BOOLS_TABLE}(
  key VARCHAR(30) NOT NULL,
  value BOOLEAN NOT NULL,
  PRIMARY KEY (key)
)");
        }

        private bool GetBool(string key)
        {
            var dr = _db.GetDataReader($"SELECT value FROM {BOOLS_TABLE} WHERE key = '{Quote(key)}'");

            // A missing key falls back to false. Whatever representation the column returns is
            // converted by Conversions.ToBoolean.
            return Conversions.ToBoolean(dr.Read() ? dr["value"] : false);
        }


        private void SetBool(string key, bool value)
        {
            // The bool is spliced in as its ToString text (True or False) rather than bound as a
            // parameter; only the key goes through Quote.
            _db.Execute($"REPLACE INTO {BOOLS_TABLE}(key, value) VALUES ('{Quote(key)}', {value})");
        }

        private void CreateTableOfInts()
        {
            _db.Execute($@"
CREATE TABLE IF NOT EXISTS {INTS_TABLE}(
  key VARCHAR(30) NOT NULL,
  value INTEGER NOT NULL,
  PRIMARY KEY (key)
)");
        }

        private int GetInt(string key)
        {
            var dr = _db.GetDataReader($"SELECT value FROM {INTS_TABLE} WHERE key = '{Quote(key)}'");

            // The false fallback converts to 0, so a missing key reads as 0 and cannot be told
            // apart from a stored 0.
            return Conversions.ToInteger(dr.Read() ? dr["value"] : false);
        }

        private void SetInt(string key, int value)
        {
            // The int is written into the SQL as decimal digits; for example, -5 under key k gives
            // VALUES ('k', -5).
            _db.Execute($"REPLACE INTO {INTS_TABLE}(key, value) VALUES ('{Quote(key)}', {value})");
        }

        private void CreateTableOfIntPtrs()
        {
            // Because the table name matches the int table, this statement does nothing if the int
            // table already exists.
            _db.Execute($@"
CREATE TABLE IF NOT EXISTS {INTPTRS_TABLE}(
  key VARCHAR(50) NOT NULL,
  value INTEGER NOT NULL,
  PRIMARY KEY (key)
)");
        }

        private IntPtr GetIntPtr(string key)
        {
            // The value is read as a 64-bit integer so a number above int.MaxValue survives, and a
            // missing key gives IntPtr.Zero. In a 32-bit process, new IntPtr throws if the stored
            // number is outside int range.
            var dr = _db.GetDataReader($"SELECT value FROM {INTS_TABLE} WHERE key = '{Quote(key)}'");

            return dr.Read() ? new IntPtr(Conversions.ToLong(dr["value"])) : IntPtr.Zero;

        }

        private void SetIntPtr(string key, IntPtr value)
        {
            // ToInt64 keeps the full width of the handle. Because the table is shared, an int
            // lookup of the same key would see this number through Conversions.ToInteger.
            _db.Execute($"REPLACE INTO {INTS_TABLE}(key, value) VALUES ('{Quote(key)}', {value.ToInt64()})");
        }

        private void CreateTableOfBuffers()
        {
            _db.Execute($@"
CREATE TABLE IF NOT EXISTS {BYTES_TABLE}(
  key VARCHAR(30) NOT NULL,
  value BLOB,
  PRIMARY KEY (key)
)");
        }

        private byte[] GetBuffers(string key)
        {
            var dr = _db.GetDataReader($"SELECT value FROM {BYTES_TABLE} WHERE key = '{Quote(key)}'");

            // Returns null both for a missing key and for a stored NULL. Otherwise the blob is
            // decompressed with modCommon, reversing the compression SetBuffers applies.
            return dr.Read() && dr["value"] != System.DBNull.Value ? modCommon.DecompressByte_FromByte((byte[])dr["value"]) : null;
        }

        private void SetBuffers(string key, byte[] value)
        {
            // A null buffer skips compression and is stored as SQL NULL, which the BLOB column
            // permits since it lacks NOT NULL.
            if (value != null)
                value = modCommon.CompressByte(value);

            // The blob is passed as a parameter bound to the ? placeholder, while the key is still
            // spliced in through Quote.
            _db.Execute($"REPLACE INTO {BYTES_TABLE}(key, value) VALUES ('{Quote(key)}', ?)", new[] { "?" }, new[] { value });
        }


        private void CreateTable()
        {
            // Only the first matching branch runs. A T that matches none creates no table, and
            // GetValue and SetValue never touch the database for it.
            if (typeof(T) == typeof(string))
            {
                CreateTableOfTexts();
                return;
            }

            if (typeof(T) == typeof(bool))
            {
                CreateTableOfBools();
                return;
            }

            if (typeof(T) == typeof(int))
            {
                CreateTableOfInts();
                return;
            }

            if (typeof(T) == typeof(IntPtr))
            {
                CreateTableOfIntPtrs();
                return;
            }

            if (typeof(T) == typeof(byte[]))
            {
                CreateTableOfBuffers();
                return;
            }

            if (typeof(T) == typeof(IEnumerable<string>))
            {
                CreateTableOfStrings();
                return;
            }
        }

        public SettingsQuery()
        {
            // CreateTable runs right away so every later query on this instance finds its table.
            _db = new SQLiteDatabase("settings.db");
            CreateTable();
        }

        /// <summary>
        /// 설정 값을 가져 오기
        /// </summary>
        /// <param name="key">설정 키</param>
        /// <returns>값 or NULL</returns>
        public T GetValue(string key)
        {
            // This default stays the result when T matches no branch.
            T value = default(T);

            if (typeof(T) == typeof(string))
            {
                // Convert.ChangeType returns the result as an object, which is how the concrete
                // string, bool or int is cast to the generic T.
                value = (T)Convert.ChangeType(GetText(key), typeof(T));
            }
            else if (typeof(T) == typeof(bool))
            {
                value = (T)Convert.ChangeType(GetBool(key), typeof(T));
            }
            else if (typeof(T) == typeof(int))
            {
                value = (T)Convert.ChangeType(GetInt(key), typeof(T));
            }
            else if (typeof(T) == typeof(IntPtr))
            {
                value = (T)Convert.ChangeType(GetIntPtr(key), typeof(T));
            }
            else if (typeof(T) == typeof(byte[]))
            {
                // For a missing or NULL buffer GetBuffers returns null, and ChangeType returns
                // null for a reference target type, so the result is null.
                value = (T)Convert.ChangeType(GetBuffers(key), typeof(T));
            }
            else if (typeof(T) == typeof(IEnumerable<string>))
            {
                // A sequence is not IConvertible, so this branch casts through object instead of
                // calling ChangeType. A null from a missing key passes straight through.
                value = (T)(object)GetStrings(key);
            }

            return value;
        }

        /// <summary>
        /// 설정 값을 반영
        /// </summary>
        /// <param name="key">설정 키</param>
        /// <param name="value">반영 값</param>
        public void SetValue(string key, T value)
        {
            if (typeof(T) == typeof(string))
            {
                // Convert.ToString of null gives an empty string, and SetText does the same, so a
                // null setting is stored as empty text.
                SetText(key, Convert.ToString(Convert.ChangeType(value, typeof(string))));
                return;
            }

            if (typeof(T) == typeof(bool))
            {
                SetBool(key, Convert.ToBoolean(Convert.ChangeType(value, typeof(bool))));
                return;
            }

            if (typeof(T) == typeof(int))
            {
                SetInt(key, Convert.ToInt32(Convert.ChangeType(value, typeof(int))));
                return;
            }

            if (typeof(T) == typeof(IntPtr))
            {
                // The IntPtr comes back from ChangeType unchanged because it already has the
                // target type.
                SetIntPtr(key, (IntPtr)Convert.ChangeType(value, typeof(IntPtr)));
                return;
            }

            if (typeof(T) == typeof(byte[]))
            {
                SetBuffers(key, (byte[])Convert.ChangeType(value, typeof(byte[])));
                return;
            }

            if (typeof(T) == typeof(IEnumerable<string>))
            {
                // Any sequence, including null, is handed to SetStrings and saved as JSON.
                SetStrings(key, (IEnumerable<string>)(object)value);
                return;
            }
        }

        public void Dispose()
        {
            // Disposes the database object opened in the constructor. The field still holds the
            // reference, so the instance should not be used afterwards.
            _db.Dispose();
        }
    }
    /// <summary>
    /// Each static property uses a fixed key string. Changing that string leaves any value saved
    /// under the old key unread.
    /// </summary>
    public class SettingsBytes : SettingsBase<byte[]>
    {
        public static byte[] Hira공인인증이미지
        {
            get { return GetValue("Hira공인인증이미지"); }
            set { SetValue("Hira공인인증이미지", value); }
        }
    }

    public class SettingsBool : SettingsBase<bool>
    {
        public static bool 전체진료실_입원정렬위치고정
        {
            get { return GetValue("전체진료실_입원정렬위치고정"); }
            set { SetValue("전체진료실_입원정렬위치고정", value); }
        }

        public static bool 전체진료실_환자리스트_해당진료실색상표시
        {
            get { return GetValue("전체진료실_환자리스트_해당진료실색상표시"); }
            set { SetValue("전체진료실_환자리스트_해당진료실색상표시", value); }
        }

        public static bool 전체진료실_묶음탭검색영문기본
        {
            get { return GetValue("전체진료실_묶음탭검색영문기본"); }
            set { SetValue("전체진료실_묶음탭검색영문기본", value); }
        }

        public static bool 진료실_경과기록자동저장
        {
            get { return GetValue("진료실_경과기록자동저장"); }
            set { SetValue("진료실_경과기록자동저장", value); }
        }

        public static bool 진료실_UseTabletCallChart
        {
            get { return GetValue("진료실_UseTabletCallChart"); }
            set { SetValue("진료실_UseTabletCallChart", value); }
        }

        public static bool 진료실_ShowAvailablePRN
        {
            get { return GetValue("진료실_ShowAvailablePRN"); }
            set { SetValue("진료실_ShowAvailablePRN", value); }
        }

        public static bool 약국_OrderDayGroup
        {
            get { return GetValue("약국_OrderDayGroup"); }
            set { SetValue("약국_OrderDayGroup", value); }
        }

        /// <summary>
        /// Keeps an int in bool storage. Any nonzero input saves true and reads back as -1, while
        /// zero saves false and reads back as 0; for example, setting 5 and then reading gives -1.
        /// </summary>
        public static int 병동_추가처방당일만표시
        {
            set => SetValue("병동_추가처방당일만표시", value != 0 ? true : false);
            get => GetValue("병동_추가처방당일만표시") ? -1 : 0;
        }

        public static bool 신병동_픽업리스트기간조회
        {
            get { return GetValue("신병동_픽업리스트기간조회"); }
            set { SetValue("신병동_픽업리스트기간조회", value); }
        }

        public static bool 지원실결과리스트_복사TabToSpace
        {
            get { return GetValue("지원실결과리스트_복사TabToSpace"); }
            set { SetValue("지원실결과리스트_복사TabToSpace", value); }
        }

        public static bool 기타수납_일계표시안함
        {
            get { return GetValue("기타수납_일계표시안함"); }
            set { SetValue("기타수납_일계표시안함", value); }
        }

        public static bool 신병동_전체내역월말조회
        {
            get { return GetValue("신병동_전체내역월말조회"); }
            set { SetValue("신병동_전체내역월말조회", value); }
        }

        public static bool 진료실_진료대기리스트전체환자보기
        {
            get { return GetValue("진료실_진료대기리스트전체환자보기"); }
            set { SetValue("진료실_진료대기리스트전체환자보기", value); }
        }

        public static bool 진료실_완료환자리스트최근진료순정렬
        {
            get { return GetValue("진료실_완료환자리스트최근진료순정렬"); }
            set { SetValue("진료실_완료환자리스트최근진료순정렬", value); }
        }

        public static bool 진료실_약수가검색초기화
        {
            get { return GetValue("진료실_약수가검색초기화"); }
            set { SetValue("진료실_약수가검색초기화", value); }
        }

        public static bool 진료실_약수가영문명칭자동변경해제
        {
            get { return GetValue("진료실_약수가영문명칭자동변경해제"); }
            set { SetValue("진료실_약수가영문명칭자동변경해제", value); }
        }

        public static bool 진료실_Consult환자별조회
        {
            get { return GetValue("진료실_Consult환자별조회"); }
            set { SetValue("진료실_Consult환자별조회", value); }
        }

        public static bool 진료실_Consult답변시간반복안함
        {
            get { return GetValue("진료실_Consult답변시간반복안함"); }
            set { SetValue("진료실_Consult답변시간반복안함", value); }
        }

        public static bool 진료실_저장시지원실결과미종료
        {
            get { return GetValue("진료실_저장시지원실결과미종료"); }
            set { SetValue("진료실_저장시지원실결과미종료", value); }
        }

        public static bool 진료실_바이탈사인분리
        {
            get { return GetValue("진료실_바이탈사인분리"); }
            set { SetValue("진료실_바이탈사인분리", value); }
        }

        public static bool 진료실_처방내역에서상병입력불가
        {
            get { return GetValue("진료실_처방내역에서상병입력불가"); }
            set { SetValue("진료실_처방내역에서상병입력불가", value); }
        }
        public static bool 진료실_경과기록_설정폰트적용체크박스보이기
        {
            get { return GetValue("진료실_경과기록_설정폰트적용체크박스보이기"); }
            set { SetValue("진료실_경과기록_설정폰트적용체크박스보이기", value); }
        }

        public static bool 진료실_경과기록과거력해당진료실만보이기
        {
            get { return GetValue("진료실_경과기록과거력해당진료실만보이기"); }
            set { SetValue("진료실_경과기록과거력해당진료실만보이기", value); }
        }
        /// <summary>
        /// 접수 수납에서 개인정보동의서를 Web 연동해서 사인을 받도록 되어 있는 서식일 경우에만
        /// 저장된 설정 값을 사용하고, 아닐 경우에는 항상 사용 안 함으로 처리한다
        /// </summary>
        public static bool 접수실_개인정보동의_웹서명
        {
            // The setter writes regardless of the flag, so a value saved while the flag is off
            // takes effect as soon as the flag turns on.
            get { return modCommon.BaseListR.EMR서식.Web연동동의서서명사용연동 ? GetValue("접수실_개인정보동의_웹서명") : false; }
            set { SetValue("접수실_개인정보동의_웹서명", value); }
        }

        public static bool 병동_액팅에서퇴원약보이기
        {
            get { return GetValue("병동_액팅에서퇴원약보이기"); }
            set { SetValue("병동_액팅에서퇴원약보이기", value); }
        }

        public static bool 병동_수진자명초기화
        {
            get { return GetValue("병동_수진자명초기화"); }
            set { SetValue("병동_수진자명초기화", value); }
        }

        public static bool 병동_새창당력일자적용
        {
            get { return GetValue("병동_새창당력일자적용"); }
            set { SetValue("병동_새창당력일자적용", value); }
        }

        public static bool 검안실_입력일시정렬
        {
            get { return GetValue("검안실_입력일시정렬"); }
            set { SetValue("검안실_입력일시정렬", value); }
        }

        public static bool AI_NoAutoPopup_상병추천
        {
            get { return GetValue("AI_NoAutoPopup_상병추천"); }
            set { SetValue("AI_NoAutoPopup_상병추천", value); }
        }

        /// <summary>
        /// 처방내역에서 컬러 치료식 출력 여부
        /// </summary>
        public static bool 영양실_치료식출력컬러
        {
            get { return GetValue("영양실_치료식출력컬러"); }
            set { SetValue("영양실_치료식출력컬러", value); }
        }

        public static bool 진료실_정신치료내역의사지시기록자동입력
        {
            get { return GetValue("진료실_정신치료내역의사지시기록자동입력"); }
            set { SetValue("진료실_정신치료내역의사지시기록자동입력", value); }
        }
        
        public static bool 스캔폴더사용
        {
            get { return GetValue("스캔폴더사용"); }
            set { SetValue("스캔폴더사용", value); }
        }
    }

    public class SettingsInt : SettingsBase<int>
    {
        public static int 신병동_조회일수
        {
            get { return GetValue("신병동_조회일수"); }
            set { SetValue("신병동_조회일수", value); }
        }

        public static int 병실현황판_출력색상
        {
            get { return GetValue("병실현황판_출력색상"); }
            set { SetValue("병실현황판_출력색상", value); }
        }

        public static int 진료실_과거력표시설정
        {
            get { return GetValue("진료실_과거력표시설정"); }
            set { SetValue("진료실_과거력표시설정", value); }
        }

        public static int WebSignMonitorNumber
        {
            get { return GetValue("WebSignMonitorNumber"); }
            set { SetValue("WebSignMonitorNumber", value); }
        }

        public static int OutNursingStation
        {
            get => GetValue("OutNursingStation");
            set => SetValue("OutNursingStation", value);
        }

        public static int KardexFontSize
        {
            get => GetValue("KardexFontSize");
            set => SetValue("KardexFontSize", value);
        }

        public static int KardexRowHeight
        {
            get => GetValue("KardexRowHeight");
            set => SetValue("KardexRowHeight", value);
        }

        /// <summary>
        /// 처방내역에서 컬러 치료식 출력 매수
        /// </summary>
        public static int 영양실_치료식출력매수
        {
            get { return GetValue("영양실_치료식출력매수"); }
            set { SetValue("영양실_치료식출력매수", value); }
        }

        public static int 영양실_치료식FontSize
        {
            get => GetValue("영양실_치료식FontSize");
            set => SetValue("영양실_치료식FontSize", value);
        }
    }
    public class SettingsIntPtr : SettingsBase<IntPtr>
    {
        public static IntPtr CallManagementWindowHandle
        {
            get => GetValue("CallManagementWindowHandle");
            set => SetValue("CallManagementWindowHandle", value);
        }
    }
    public class SettingsStrings : SettingsBase<IEnumerable<string>>
    { }
    public class SettingsText : SettingsBase<string>
    {
        public static string 한방진료실_부항술코드
        {
            get { return GetValue("한방진료실_부항술코드"); }
            set { SetValue("한방진료실_부항술코드", value); }
        }

        public static string 양방진료실_개인정신치료경과기록문구
        {
            get { return GetValue("양방진료실_개인정신치료경과기록문구"); }
            set { SetValue("양방진료실_개인정신치료경과기록문구", value); }
        }

        public static string 기록지스캔_서식리스트정렬
        {
            get { return GetValue("기록지스캔_서식리스트정렬"); }
            set { SetValue("기록지스캔_서식리스트정렬", value); }
        }

        public static string 약국_검색끝일자
        {
            get { return GetValue("약국_검색끝일자"); }
            set { SetValue("약국_검색끝일자", value); }
        }

        public static string RemoteSignGuid
        {
            get { return GetValue("RemoteSignGuid"); }
            set { SetValue("RemoteSignGuid", value); }
        }

        public static string SocketDaemonVersion
        {
            get { return GetValue("SocketDaemonVersion"); }
            set { SetValue("SocketDaemonVersion", value); }
        }

        /// <summary>
        /// The date is kept as text in the string settings, and the fixed format drops fractions of
        /// a second; for example, 14:05:09.750 reads back as 14:05:09.
        /// </summary>
        public static DateTime SocketDaemonPingDate
        {
            get
            {
                var value = GetValue("SocketDaemonPingDate");
                var date = DateTime.MinValue;

                // The TryParseExact result is ignored, so empty or malformed text leaves date at
                // DateTime.MinValue. Both the write and the read use the current culture, because
                // the provider is null here and ToString gets none, so the : separator maps the
                // same way in both directions.
                DateTime.TryParseExact(value, "yyyy-MM-dd HH:mm:ss", null, System.Globalization.DateTimeStyles.None, out date);
                return date;
            }
            set
            {
                SetValue("SocketDaemonPingDate", value.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        public static string ForumId
        {
            get => GetValue("ForumId");
            set => SetValue("ForumId", value);
        }

        public static string ForumPwd
        {
            get => GetValue("ForumPwd");
            set => SetValue("ForumPwd", value);
        }

        public static string 스캔실행파일
        {
            get => GetValue("스캔실행파일");
            set => SetValue("스캔실행파일", value);
        }
        public static string 스캔폴더
        {
            get { return GetValue("스캔폴더"); }
            set { SetValue("스캔폴더", value); }
        }

        public static string 수술바코드구분
        {
            get { return GetValue("수술바코드구분"); }
            set { SetValue("수술바코드구분", value); }
        }
    }
}
