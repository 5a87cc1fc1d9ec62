/*
 * Names the barcode kinds; default(BarcodeType) is Mix, the first member, with value 0.
 */
namespace lanviNix
{
	public enum BarcodeType
	{
		Mix,

		주사,

		투약,

		Large
	}
}
