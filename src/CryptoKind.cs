/*
 * Lists the crypto kinds; AES128 is the only member and also the default.
 */
namespace lanviNix
{
	public enum CryptoKind
	{
		AES128
	}
}
