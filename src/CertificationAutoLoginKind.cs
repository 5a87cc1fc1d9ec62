/*
 * Two auto-login kinds; ClientProxy is 0 and is therefore the default value.
 */
namespace lanviNix
{
	public enum CertificationAutoLoginKind
	{
		ClientProxy,

		HIRA_E_Form
	}
}
