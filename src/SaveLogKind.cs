/*
 * Log kinds where Add, Insert and INSERT equal Create (10) and Modify and UPDATE equal Update
 * (20), so aliases of one value can't be told apart at runtime.
 */
namespace lanviNix
{
	public enum SaveLogKind
	{
		Create = 10,

		Update = 20,

		Delete = 30,

		Add = Create,

		Insert = Create,

		INSERT = Create,

		Modify = Update,

		UPDATE = Update
	}
}
