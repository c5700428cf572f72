/*
 * Each constant's value equals its own name, giving picker-kind strings.
 */
namespace IronCanis.data.constants
{
	public static class IronPickerKinds
	{
		public const string RaidChoice = "RaidChoice";
		public const string CannotMusterChoice = "CannotMusterChoice";
    }

}
