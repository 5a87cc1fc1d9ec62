/*
 * Checks whether the current user may select, insert, update, delete or print in a named program
 * by reading the authnew row with auth_index '1' for the user's ID and the program name.
 * IsPermission(authType) runs a fresh query on each call and returns true only when the column for
 * the requested action holds "1". A missing row or an unlisted action gives false. The overload
 * with showMessage returns the same answer, and when access is denied it also shows a message
 * naming the user and the action.
 */
using cspVarSetup;
using MySql.Data.MySqlClient;
using System;

namespace lanviNix
{
    public class AuthNewRepository
    {
        private readonly clsVarSetup.userRecord _mUsrR;
        private readonly string _programName;

        /// <summary>
        /// Gives the action label used in the denial message. An unlisted value returns null, which
        /// string interpolation prints as nothing.
        /// </summary>
        private string AuthTypeToString(AuthType authType)
        {
            switch (authType)
            {
                case AuthType.Select:
                    return "조회";
                case AuthType.Insert:
                    return "저장";
                case AuthType.Update:
                    return "수정";
                case AuthType.Delete:
                    return "삭제";
                case AuthType.Print:
                    return "출력";
                default:
                    return null;
            }
        }

        public AuthNewRepository(clsVarSetup.userRecord mUsrR, string programName)
        {
            _mUsrR = mUsrR;
            _programName = programName;
        }

        /// <summary>
        /// Null is passed through, so a null ID or program name ends up as '' inside the quoted
        /// query text.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : MySqlHelper.EscapeString(value);
        }

        /// <summary>
        /// Only the first matching row is read. When no row matches, the result is null, which
        /// IsPermission treats as denied.
        /// </summary>
        private AuthNewModel GetPermissionModel()
        {
            string query = $@"
SELECT * FROM authnew
WHERE auth_index = '1'
AND auth_user = '{EscapeSql(_mUsrR.ID)}'
AND auth_promyung = '{EscapeSql(_programName)}'";

            using (var reader = modCommon.MyReader(modCommon.myCon, query, modCommon.WSREC.DBDir))
            {
                return reader.Read() ? new AuthNewModel(reader) : null;
            }
        }

        public bool IsPermission(AuthType authType)
        {
            var model = GetPermissionModel();

            if (model != null)
            {
                switch (authType)
                {
                    case AuthType.Select:
                        return model.Select == "1";
                    case AuthType.Insert:
                        return model.Insert == "1";
                    case AuthType.Update:
                        return model.Update == "1";
                    case AuthType.Delete:
                        return model.Delete == "1";
                    case AuthType.Print:
                        return model.Print == "1";
                }
            }

            return false;
        }

        /// <summary>
        /// The message appears only when access is denied and showMessage is true. In every other
        /// case the plain check's result is returned unchanged.
        /// </summary>
        public bool IsPermission(AuthType authType, bool showMessage)
        {
            var hashPermission = IsPermission(authType);

            if (!hashPermission && showMessage)
            {
                modCommon.Msg($"{_mUsrR.Name}님은 `{AuthTypeToString(authType)}`권한이 없습니다.!!{Environment.NewLine}{Environment.NewLine}권한관리자에게 문의하세요.!!", System.Windows.Forms.MessageBoxButtons.OK, 1, "");
                return false;
            }
            else
            {
                return hashPermission;
            }
        }
    }

}
