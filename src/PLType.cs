/*
 * Distinguishes procedure, function and trigger objects; Procedure is 0 and is the default.
 */
namespace lanviNix
{
	public enum PLType
	{
		Procedure,
		
		Function,
		
		Trigger
	}
}
