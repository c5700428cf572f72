using System.Collections.Generic;
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;

namespace Networking.selection.targetinformation
{
	/// <summary>What may be chosen for one entity of a SelectionWithTargetsRequired.</summary>
	public class TargetInformation
	{
	}

	public class EntityListTargetInformation : TargetInformation
	{
		public EntityID[] ValidTargets;
		public int NumberToSelect;
		public int MinimumToSelect;
		public LocalizableText TargetPrompt;
		public bool Forced;
		public string OverrideKind;
		public Dictionary<TargetStrength, EntityID[]> HintTargetMap;
	}

	/// <summary>Also shows the chooser the attributes of entities otherwise hidden from them.</summary>
	public class RevealEntityListTargetInformation : EntityListTargetInformation
	{
		public Dictionary<EntityID, ReadOnlyAttributes> RevealEntities;
	}
}
