/*
 * Chooses the field a doctor search matches: Name, Myung, or both of them.
 */
namespace lanviNix
{
	public enum DoctorFindType
	{
		Name,

		Myung,

		NameAndMyung
	}
}
