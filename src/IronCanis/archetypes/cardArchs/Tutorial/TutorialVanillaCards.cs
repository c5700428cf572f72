/*
 * Defines fourteen tutorial house cards, archetype numbers 70 through 83, that carry only stats:
 * none sets an AbilityIDs list, overrides onAbilityCreated or sets a description. Each constructor
 * copies its static ID into archetypeID, then records the ID, a localized title key, an image key,
 * strength, house and the House frame. Seven cards are Greyjoy and seven Stark, and each house's
 * strengths come out as 0, 1, 1, 2, 2, 3, 4, summing to 13. A few cards add Swords or
 * Fortifications; the rest leave those attributes unset rather than setting them to zero.
 */
using UnityEngine;

using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.abilities.WesterosAbilities;

namespace IronCanis.archetypes.cardArchs.Tutorial
{
    /// <summary>
    /// Greyjoy card at strength 0 with neither Swords nor Fortifications, the lowest Greyjoy
    /// strength in this set.
    /// </summary>
    public class TutorialVanillaAeronDamphair : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(70);

        public TutorialVanillaAeronDamphair()
        {
            // Assigned before the ArchID call reads it; every class in this file keeps the same
            // order.
            archetypeID = archID;

            // object attributes
            Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText("aerondamphair.title"));
            Has<string>(IronAttributes.Image, "T_crd_greyjoy_aeron");

            // card attributes
            Has<int?>(IronAttributes.Strength, 0);

            // house card attributes
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Greyjoy);
            Has<CardFrames?>(IronAttributes.CardFrame, CardFrames.House);
        }
    }

    /// <summary>
    /// Greyjoy card at strength 1 with no extra attributes, unlike TutorialVanillaDagmerCleftjaw,
    /// which has the same strength plus a sword and a fortification.
    /// </summary>
    public class TutorialVanillaAshaGreyjoy : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(71);

        public TutorialVanillaAshaGreyjoy()
        {
            archetypeID = archID;

            // object attributes
            Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText("ashagreyjoy.title"));
            Has<string>(IronAttributes.Image, "T_crd_greyjoy_asha");

            // card attributes
            Has<int?>(IronAttributes.Strength, 1);

            // house card attributes
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Greyjoy);
            Has<CardFrames?>(IronAttributes.CardFrame, CardFrames.House);
        }
    }

    /// <summary>
    /// Greyjoy card at strength 2 with no extras, matching TutorialVanillaTheonGreyjoy stat for
    /// stat except for the ID, title key and image.
    /// </summary>
    public class TutorialVanillaBalonGreyjoy : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(72);

        public TutorialVanillaBalonGreyjoy()
        {
            archetypeID = archID;

            Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText("balongreyjoy.title"));
            Has<string>(IronAttributes.Image, "T_crd_greyjoy_balon");

            // card attributes
            Has<int?>(IronAttributes.Strength, 2);

            // house card attributes
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Greyjoy);
            Has<CardFrames?>(IronAttributes.CardFrame, CardFrames.House);
        }
    }

    /// <summary>
    /// Stark card at strength 0 with no extras, the Stark counterpart of
    /// TutorialVanillaAeronDamphair.
    /// </summary>
    public class TutorialVanillaCatelynStark : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(73);

        public TutorialVanillaCatelynStark()
        {
            archetypeID = archID;

            Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText("catelynstark.title"));
            Has<string>(IronAttributes.Image, "T_crd_stark_catelyn");

            // card attributes
            Has<int?>(IronAttributes.Strength, 0);

            // house card attributes
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Stark);
            Has<CardFrames?>(IronAttributes.CardFrame, CardFrames.House);
        }
    }

    /// <summary>
    /// Greyjoy card at strength 1 that sets both Fortifications and Swords to 1; no other card in
    /// this file sets both.
    /// </summary>
    public class TutorialVanillaDagmerCleftjaw : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(74);

        public TutorialVanillaDagmerCleftjaw()
        {
            archetypeID = archID;

            Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText("dagmercleftjaw.title"));
            Has<string>(IronAttributes.Image, "T_crd_greyjoy_dagmer");

            // card attributes
            Has<int?>(IronAttributes.Strength, 1);

            // house card attributes
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Greyjoy);
            Has<CardFrames?>(IronAttributes.CardFrame, CardFrames.House);

            // Both counts are nullable ints; the cards that leave them out have no value for these
            // attributes at all.
            Has<int?>(IronAttributes.Fortifications, 1);
            Has<int?>(IronAttributes.Swords, 1);
        }
    }

    /// <summary>
    /// Stark card at strength 4 with two swords, the highest Swords value in this file.
    /// </summary>
    public class TutorialVanillaEddardStark : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(75);

        public TutorialVanillaEddardStark()
        {
            archetypeID = archID;

            Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText("eddardstark.title"));
            Has<string>(IronAttributes.Image, "T_crd_stark_eddard");

            // card attributes
            Has<int?>(IronAttributes.Strength, 4);

            // house card attributes
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Stark);
            Has<CardFrames?>(IronAttributes.CardFrame, CardFrames.House);

            Has<int?>(IronAttributes.Swords, 2);
        }
    }

    /// <summary>
    /// Greyjoy card at strength 4 with one sword. It reuses the title key and image of
    /// TutorialEuronCrowsEye (number 69), which has strength 0 and an ability, so the two share a
    /// displayed name and picture but not their stats.
    /// </summary>
    public class TutorialVanillaEuronCrowsEye : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(76);

        public TutorialVanillaEuronCrowsEye()
        {
            archetypeID = archID;

            // object attributes
            Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText("euroncrowseye.title"));
            Has<string>(IronAttributes.Image, "T_crd_greyjoy_euron");

            // card attributes
            Has<int?>(IronAttributes.Strength, 4);

            // house card attributes
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Greyjoy);
            Has<CardFrames?>(IronAttributes.CardFrame, CardFrames.House);

            Has<int?>(IronAttributes.Swords, 1);
        }
    }

    /// <summary>
    /// Stark card at strength 2 with one sword, whereas TutorialVanillaRooseBolton, at the same
    /// strength, has none.
    /// </summary>
    public class TutorialVanillaGreatjonUmber : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(77);

        public TutorialVanillaGreatjonUmber()
        {
            archetypeID = archID;

            Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText("greatjonumber.title"));
            Has<string>(IronAttributes.Image, "T_crd_stark_greatjon");

            // card attributes
            Has<int?>(IronAttributes.Strength, 2);

            // house card attributes
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Stark);
            Has<CardFrames?>(IronAttributes.CardFrame, CardFrames.House);

            Has<int?>(IronAttributes.Swords, 1);
        }
    }

    /// <summary>
    /// Stark card at strength 3 with no extras, the counterpart of TutorialVanillaVictarionGreyjoy.
    /// </summary>
    public class TutorialVanillaRobbStark : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(78);

        public TutorialVanillaRobbStark()
        {
            archetypeID = archID;

            Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText("robbstark.title"));
            Has<string>(IronAttributes.Image, "T_crd_stark_robb");

            // card attributes
            Has<int?>(IronAttributes.Strength, 3);

            // house card attributes
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Stark);
            Has<CardFrames?>(IronAttributes.CardFrame, CardFrames.House);
        }
    }

    /// <summary>
    /// Stark card at strength 2 with no extras.
    /// </summary>
    public class TutorialVanillaRooseBolton : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(79);

        public TutorialVanillaRooseBolton()
        {
            archetypeID = archID;

            Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText("roosebolton.title"));
            Has<string>(IronAttributes.Image, "T_crd_stark_roose");

            // card attributes
            Has<int?>(IronAttributes.Strength, 2);

            // house card attributes
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Stark);
            Has<CardFrames?>(IronAttributes.CardFrame, CardFrames.House);
        }
    }

    /// <summary>
    /// Stark card at strength 1 with two fortifications and no swords, the only Stark card here
    /// with any Fortifications value.
    /// </summary>
    public class TutorialVanillaSerRodrickCassel : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(80);

        public TutorialVanillaSerRodrickCassel()
        {
            archetypeID = archID;

            Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText("serrodrickcassel.title"));
            Has<string>(IronAttributes.Image, "T_crd_stark_rodrik");

            // card attributes
            Has<int?>(IronAttributes.Strength, 1);

            // house card attributes
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Stark);
            Has<CardFrames?>(IronAttributes.CardFrame, CardFrames.House);
            Has<int?>(IronAttributes.Fortifications, 2);
        }
    }

    /// <summary>
    /// Stark card at strength 1 with no extras, the plain partner to
    /// TutorialVanillaSerRodrickCassel at the same strength.
    /// </summary>
    public class TutorialVanillaTheBlackfish : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(81);

        public TutorialVanillaTheBlackfish()
        {
            archetypeID = archID;

            Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText("theblackfish.title"));
            Has<string>(IronAttributes.Image, "T_crd_stark_blackfish");

            // card attributes
            Has<int?>(IronAttributes.Strength, 1);

            // house card attributes
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Stark);
            Has<CardFrames?>(IronAttributes.CardFrame, CardFrames.House);
        }

    }

    /// <summary>
    /// Greyjoy card at strength 2 with no extras.
    /// </summary>
    public class TutorialVanillaTheonGreyjoy : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(82);

        public TutorialVanillaTheonGreyjoy()
        {
            archetypeID = archID;

            Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText("theongreyjoy.title"));
            Has<string>(IronAttributes.Image, "T_crd_greyjoy_theon");

            // card attributes
            Has<int?>(IronAttributes.Strength, 2);

            // house card attributes
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Greyjoy);
            Has<CardFrames?>(IronAttributes.CardFrame, CardFrames.House);
        }
    }

    /// <summary>
    /// Greyjoy card at strength 3 with no extras, completing the Greyjoy strength run 0, 1, 1, 2,
    /// 2, 3, 4.
    /// </summary>
    public class TutorialVanillaVictarionGreyjoy : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(83);

        public TutorialVanillaVictarionGreyjoy()
        {
            archetypeID = archID;

            Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText("victariongreyjoy.title"));
            Has<string>(IronAttributes.Image, "T_crd_greyjoy_victarion");

            // card attributes
            Has<int?>(IronAttributes.Strength, 3);

            // house card attributes
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Greyjoy);
            Has<CardFrames?>(IronAttributes.CardFrame, CardFrames.House);
        }
    }

}
