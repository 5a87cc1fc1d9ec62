/*
 * Keys for which input or progress-note section changed; its nine members are numbered 0 to 8 in
 * order.
 */
namespace lanviNix
{
	public enum DataChangedKey
	{
		Input_S,

		Input_O,

		Input_A,

		ProgressNote_경과기록,

		ProgressNote_의사지시기록,

		ProgressNote_수술경과기록,

		ProgressNote_수술간호기록,

		ProgressNote_검안실경과기록,

		ProgressNote_투석실경과기록
	}
}
