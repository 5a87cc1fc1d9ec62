/*
 * A CsMaria connection to the hospital server, built from application settings, with only the
 * database name supplied by the caller.
 */
using lanviNix;
using MySql.Data.MySqlClient;

namespace lanviNix;
public class CsMariaServer : CsMaria
{
    public CsMariaServer(string database) : base(My.MySettingsProperty.Settings.CLICKSERVER_IP,
        My.MySettingsProperty.Settings.CLICKSERVER_UID, My.MySettingsProperty.Settings.ENC_PWD,
        My.MySettingsProperty.Settings.CLICKSERVER_PORT,
        database, useHospitalServer: true)
    {
    }
}
