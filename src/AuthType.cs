/*
 * The actions a permission can be checked against: select, insert, update, delete and print.
 */
namespace lanviNix
{
	public enum AuthType
	{
		Select,

		Insert,

		Update,

		Delete,

		Print
	}
}
