/*
 * CsVersion reads the client version from SuClient.ini in the startup folder, using
 * modCommon.IniFile_Read with "0002" and "150".
 */
using System.Windows.Forms;

namespace lanviNix
{
    public class CsVersion
    {
        // SuClient.ini 파일에서 버젼정보 가져옴
        public CsVersion() { }

        public static string ClientVersion
        {
            get
            {
                return modCommon.IniFile_Read(Application.StartupPath + "\\SuClient.ini", "0002", "150");
            }
        }
    }
}
