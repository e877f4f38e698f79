/*
 * Place identifiers; Tutorial uses 100001, well apart from the small values of Cave and
 * WindTemple.
 */
namespace Priterix.Morta {
	public enum MortaPlacesEnum {
		None = -1,
		Tutorial = 100001,
		Cave = 0x00,
		WindTemple = 0x05,
	}
}
