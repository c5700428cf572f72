/*
 * Names the strength kinds that key EntityListTargetInformation's HintTargetMap.
 */
namespace Networking.selection
{
	public enum TargetStrength
	{
		Hint,
		InsufficientStrength,
		InsufficientSupply
	}
}
