/*
 * Reconnect outcomes; Waitng is 0, so a state that was never set reads as waiting.
 */
namespace lanviNix
{
	public enum ReconnectState
	{
		Waitng,

		Connected,

		Fail
	}
}
