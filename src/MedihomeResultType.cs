/*
 * Eight result types numbered 0 to 7 in declaration order, so inserting a member shifts every
 * later value.
 */
namespace lanviNix
{
	public enum MedihomeResultType
	{
		카카오메세지,
		SMS메세지,
		진료비결제알림,
		예약알림,
		대기순번알림, 
		병원안내알림,
		실손보험청구,
		진료실안내,
	}
}
