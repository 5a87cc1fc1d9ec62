/*
 * Progress phases in the order Start, Proceeding, Finish, numbered 0 to 2.
 */
namespace lanviNix
{
	public enum ProgressState
	{
		Start,
		Proceeding,
		Finish
	}
}
