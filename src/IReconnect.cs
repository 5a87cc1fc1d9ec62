/*
 * A reconnect display with a settable message; it accepts its ReconnectController and can be
 * closed or brought to the front.
 */
using Dapper;

using cspVarSetup;

namespace lanviNix
{
    public interface IReconnect
    {
        string Message { get; set; }

        void SetController(ReconnectController controller);
        void Close();
        void BringToFront();
    }
}
