using ConvenientLib.Common.Sqls;

using MySql.Data.MySqlClient;

using System;
using System.Collections.Generic;
using System.Data;

using static lanviNix.modCommon;

namespace lanviNix
{
    /// <summary>
    /// 묶음누운일수규칙 모델
    /// </summary>
    public class IncompleteDtLiModel
    {
        #region 변수
        /// <summary>
        /// Dulauto is the value every query in this class filters or upserts on.
        /// </summary>
        private Int64 _Dulauto;
        private string _Kind;
        private string _Text;
        private byte[] _Blob;
        #endregion

        #region 프로퍼티
        /// <summary> incompletedtli.dli_dulauto </summary>
        public Int64 Dulauto { get => _Dulauto; set => _Dulauto = value; }
        /// <summary> 묶음누운일수의 종류 </summary>
        public string Kind { get => _Kind; set => _Kind = value; }
        /// <summary> 표시되는 문자열 </summary>
        public string Text { get => _Text; set => _Text = value; }
        /// <summary> 일단위 요양급여내용 </summary>
        public byte[] Blob { get => _Blob; set => _Blob = value; }
        #endregion

        #region 내부 함수
        /// <summary>
        /// A null Blob stays null, so Save then binds null for dli_blob instead of a compressed
        /// array.
        /// </summary>
        byte[] GetCompressedBytes()
        {
            if (Blob != null)
                return CompressByte(Blob);
            else
                return null;
        }

        /// <summary>
        /// Kind and Text are placed inside quoted SQL literals, so they are escaped first. A null
        /// value becomes an empty string in the statement and is stored as ''.
        /// </summary>
        static string EscapeSql(string value)
        {
            return value == null ? null : MySqlHelper.EscapeString(value);
        }
        #endregion

        #region 표준 생성자
        public IncompleteDtLiModel()
        {
        }
        /// <summary>
        /// Each row from GetList is mapped through this constructor, so the model's property names
        /// must line up with what SetProperties reads from the incompletedtli columns.
        /// </summary>
        public IncompleteDtLiModel(IDataReader dr)
        {
            DataReaderEx.SetProperties(this, dr);
        }
        #endregion

        #region DB메소드
        /// <summary>
        /// incompletedtli 테이블의 dli_dulauto 값과 일치하는 데이터 모두를 삭제
        /// </summary>
        /// <param name="dulAuto">incompletedtli 테이블의 dli_dulauto의 값</param>
        public static void Delete(long dulAuto)
        {
            // dulAuto is a long, so inlining it cannot break the statement's quoting. Every row
            // with that value is removed, and no match means nothing is deleted.
            string sql = $@"
DELETE FROM incompletedtli
WHERE dli_dulauto = {dulAuto}";
            My_EXECUTE(myCon, sql, WSREC.DBDir);
        }
        /// <summary>
        /// 데이터 베이스에 DulLi를 저장합니다.<br />
        /// 키에 해당하는 데이터가 존재하면 UPDATE, 아니면 INSERT합니다.
        /// </summary>
        public void Save()
        {
            // The Blob is stored compressed, so readers of dli_blob must decompress it.
            byte[] GzipBytes = GetCompressedBytes();

            // When a unique key conflicts, the existing row is updated in place rather than
            // duplicated. Only the blob goes through the ?1 parameter, while the other values are
            // inlined.
            string sql = $@"
INSERT incompletedtli SET 
 dli_dulauto = {Dulauto}
, dli_kind = '{EscapeSql(Kind)}'
, dli_text = '{EscapeSql(Text)}'
, dli_blob = ?1
ON DUPLICATE KEY UPDATE
dli_dulauto = VALUES(dli_dulauto)
,dli_kind = VALUES(dli_kind)
,dli_text = VALUES(dli_text)
,dli_blob = VALUES(dli_blob)";

            // The array order must match the placeholder numbers. The first element binds to ?1.
            BlobExecute(myCon, sql, WSREC.DBDir, new byte[][] { GzipBytes });
        }
        /// <summary>
        /// incompletedtli 테이블의 dli_dulauto 값에 해당하는 리스트를 가져옵니다.
        /// </summary>
        /// <param name="autos">incompletedtli 테이블의 dli_dulauto 값들</param>
        /// <returns></returns>
        public static List<IncompleteDtLiModel> GetList(IEnumerable<Int64> autos)
        {
            // autos must contain at least one value. For {3, 7} the clause reads "IN (3,7)", but
            // an empty sequence gives "IN ()", which MySQL does not accept. Duplicate values are
            // allowed and do not duplicate rows.
            string sql = $@"
SELECT * FROM incompletedtli
WHERE dli_dulauto IN ({string.Join(",", autos)}) ";

            // The reader is disposed when the block exits, and the list is returned fully built,
            // so no caller holds an open reader.
            using (var dr = MyReader(myCon, sql, WSREC.DBDir))
            {
                var result = new List<IncompleteDtLiModel>();
                while (dr.Read())
                    result.Add(new IncompleteDtLiModel(dr));
                return result;
            }
        }
        #endregion
    }
}
