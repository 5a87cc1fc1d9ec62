/*
 * Chooses between two server connections; an uninitialized value reads as HospServer.
 */
namespace lanviNix
{
	public enum ConnectionType
	{
		HospServer,

		ClickServer
	}
}
