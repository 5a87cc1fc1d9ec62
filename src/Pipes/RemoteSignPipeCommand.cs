/*
 * Two remote-sign pipe commands, Reload (0) and Close (1).
 */
namespace lanviNix.Pipes
{
    public enum RemoteSignPipeCommand
    {
        Reload,
        Close,
    }
}
