/*
 * Pipe names given as members; REMOTE_SIGN is the only one, with value 0.
 */
namespace lanviNix.Pipes
{
    public enum NamedPipeNames 
    {
        REMOTE_SIGN
    }
}
