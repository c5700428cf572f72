/*
 * Defines a three-strength Arryn house card with one after-combat ability, plus an AI score that
 * favours the card only when defending while holding The Eyrie. The score checks Eyrie control,
 * then the combat roles, then asks the attacker's AI profile which of its cards beat our strongest
 * card.
 */
using System.Collections.Generic;
using System.Linq;
using Canis.entities;
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.ai;
using IronCanis.match.entities;
using Canis.attributes;
using Canis.utils.localization;
using IronCanis.abilities.AFeastForCrows;

namespace IronCanis.archetypes.cardArchs.AFeastForCrows
{ 
    public class AFFCLittlefinger : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(267);

        public AFFCLittlefinger() : base()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, this.archetypeID);
            Has(TCAttributes.Name, new LocalizableText("affc_littlefinger.name"));
            Has(IronAttributes.Description, new LocalizableText("affc_littlefinger.description"));
            Has(IronAttributes.Image, "T_crd_3_arryn_littlefinger");
            Has(IronAttributes.Strength, 3);

            Has(IronAttributes.House, FamilyHouses.Arryn);
            Has(IronAttributes.CardFrame, CardFrames.House);

            Has(IronAttributes.AbilityIDs, new List<AbilityID>()
            {
                AFFC_LittlefingerAbility.AbilityID,
            });

        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability)
        {
            if (index == 0) ability.Has(IronAttributes.HouseAbilityType, HouseCardAbilities.AfterCombat);
        }

        public override int cardTextValue(AICombatInformation info)
        {
            //Arryn house card
            //Controls the eyrie
            if (info.player.GetControlledNodes().Any(area => area.GetAttributeValue<IronNodeIndex>(IronAttributes.Index) == IronNodeIndex.TheEyrie))
            {
                //Is the opponent in combat declaring defense
                if (info.combatInfo != null)
                {
                    // Reached only when The Eyrie is held and a combat exists; if this player is
                    // the attacker instead, the method falls through to -3.
                    if (info.combatInfo.Defender == info.player.AccountID)
                    {
                        //Is the ai player
                        List<EntityID> attackCards = new List<EntityID>();
                        IronPlayer attacker = (IronPlayer)info.player.Match.GetPlayerEntity(info.combatInfo.Attacker);
                        // Our strongest hand card sets the bar; the hand must not be empty here,
                        // since Max throws on an empty sequence.
                        int ourBestCardStrength = info.player.Hand.Children.Select(a => a.GetAttributeValue<int>(IronAttributes.Strength)).Max();
                        attackCards = attacker.aiProfile.GetBestAttackCardToWin(attacker.Hand.Children.Select(a => a.EntityID).ToList(), ourBestCardStrength);
                        IEnumerable<int> aiStrengths = attackCards.Select(id => info.player.Match.Entities[id].GetAttributeValue<int>(IronAttributes.Strength));

                        // Example: returned cards of strength 3 and 4 give a minimum of 3 and a
                        // score of 5, while strengths 2 and 4, or no returned cards, end at -3.
                        if (aiStrengths.Any() && aiStrengths.Min() >= 3)
                        {
                            //Ai opponent can defeat the card during this time
                            return 5;
                        }
                    }
                }
            }
            // Every failed condition lands here.
            return -3;
        }
    }
}
