/*
 * A three-way run result with explicit values, so default(CpmAsType) is CantUpdate (0), not
 * CantRun.
 */
namespace lanviNix
{
	public enum CpmAsType
	{
		CantRun = -1,
		CantUpdate = 0,
		Run = 1
	}
}
