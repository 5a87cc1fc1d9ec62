/*
 * A row's edit state; None is an alias for NOCHANGE, so the two are equal and both are the default
 * (0).
 */
namespace lanviNix
{
	public enum DataState
	{
		NOCHANGE,

		NEW,

		CHANGE,
		
		DELETE,

		None = NOCHANGE
	}
}
