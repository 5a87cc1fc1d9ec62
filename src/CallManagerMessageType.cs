/*
 * Holds a single message type, Login, whose value 0 is also the default.
 */
namespace lanviNix
{
	public enum CallManagerMessageType
	{
		Login
	}
}
