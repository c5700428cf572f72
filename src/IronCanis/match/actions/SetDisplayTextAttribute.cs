/*
 * Reads a list of localizable text from the playmat, adds one entry and writes the longer list
 * back through ChangeAttribute.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.utils.localization;

namespace IronCanis.match.actions {
  /// <summary>
  /// Appends display text to a custom attribute list on the playmat.
  /// </summary>
  public class SetDisplayTextAttribute : Action {
    private readonly string displayText;
    private readonly AttributeDefinition<List<LocalizableText>> attributeDef;
    
    public SetDisplayTextAttribute(Match m, string displayText, AttributeDefinition<List<LocalizableText>> attributeDef) : base(m) {
      this.displayText   = displayText;
      this.attributeDef = attributeDef;
    }

    public override System.Collections.Generic.IEnumerable<Action> execute() {
      // A missing attribute is treated as an empty list, so the first call produces a one-item
      // list.
      List<LocalizableText> currentWarnings =
        this.Match.Playmat.GetAttributeValue(attributeDef, new List<LocalizableText>());
      // Append and ToList build a new list instead of changing the stored one in place. A null
      // displayText is stored as empty text.
      yield return ActionDecorators.Targeting(
        new ChangeAttribute<List<LocalizableText>>(attributeDef, currentWarnings.Append(new LocalizableText(displayText ?? string.Empty)).ToList(), Match),
        this.Match.Playmat);
    }
  }
}
