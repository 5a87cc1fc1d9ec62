/*
 * Three order-message targets; the default value is the first member, 약국.
 */
namespace lanviNix
{
	public enum AddOrderMessageKind
	{
		약국,

		검사실,

		병동
	}
}
