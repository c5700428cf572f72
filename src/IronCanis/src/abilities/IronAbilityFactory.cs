/*
 * Maps each ability ID to the code that builds its ability object, by overriding Make and calling
 * the inherited Register once per ID. Each Register call gets the ID and two lambdas. The first
 * takes m and passes in the class's own static AbilityName. The second forwards se, m and parent
 * to another constructor of the same class. The lambdas capture no state, so each call creates a
 * fresh instance through new, and Make registers 53 IDs in two groups of 24 and 29.
 */
using Canis;
using Canis.entities;
using Canis.messages;
using Canis.utils.ids;
using IronCanis.abilities.AFeastForCrows;
using IronCanis.abilities.AFeastForCrows.objectives;
using IronCanis.abilities.ADanceWithDragons;
using IronCanis.abilities.WesterosAbilities;

namespace IronCanis.abilities
{
    /// <summary>
    /// Specialises EntityFactory for AbilityID keys and AbilityDefinition values; its only member
    /// of its own is the Make override, so the table of Register calls below is where each ability
    /// is bound to its class.
    /// </summary>
    public class IronAbilityFactory : EntityFactory<AbilityID, AbilityDefinition>
    {
        /// <summary>
        /// Fills the registration table in one straight pass with no branching. To add an ability,
        /// add an AbilityID value and one Register call here that names the same class in both
        /// lambdas; an ID with no call here gets no constructors from this method.
        /// </summary>
        public override void Make()
        {
            // A Dance with Dragons Abilities
            Register(AbilityID.CROW_KILLERS_2, (m) => new CrowKillersAbility2(m, 
                                CrowKillersAbility2.AbilityName), (se, m, parent) => new CrowKillersAbility2(se, m, parent));
            // The three A_KING_BEYOND_THE_WALL IDs, ending in 0, 1 and 2, each map to a class of
            // their own, so the suffix selects a separate constructor pair rather than being
            // passed as an argument to one class.
            Register(AbilityID.A_KING_BEYOND_THE_WALL_0, (m) => new AKingBeyondtheWallAbility0(m, 
                                AKingBeyondtheWallAbility0.AbilityName), (se, m, parent) => new AKingBeyondtheWallAbility0(se, m, parent));
            Register(AbilityID.A_KING_BEYOND_THE_WALL_1, (m) => new AKingBeyondtheWallAbility1(m, 
                                AKingBeyondtheWallAbility1.AbilityName), (se, m, parent) => new AKingBeyondtheWallAbility1(se, m, parent));
            Register(AbilityID.A_KING_BEYOND_THE_WALL_2, (m) => new AKingBeyondtheWallAbility2(m, 
                                AKingBeyondtheWallAbility2.AbilityName), (se, m, parent) => new AKingBeyondtheWallAbility2(se, m, parent));
            // From here the ADWD_ IDs each map to a class with the same prefix, but the spellings
            // differ in case and underscores, so only this line decides which class an ID builds;
            // nothing checks that the names match.
            Register(AbilityID.ADWD_AERON_DAMPHAIR, (m) => new ADWD_AeronDamphairAbility(m, 
                                ADWD_AeronDamphairAbility.AbilityName), (se, m, parent) => new ADWD_AeronDamphairAbility(se, m, parent));
            Register(AbilityID.ADWD_DORAN_MARTELL, (m) => new ADWD_DoranMartellAbility(m, 
                                ADWD_DoranMartellAbility.AbilityName), (se, m, parent) => new ADWD_DoranMartellAbility(se, m, parent));
            Register(AbilityID.ADWD_EURON_CROWS_EYE, (m) => new ADWD_EuronCrowsEyeAbility(m, 
                                ADWD_EuronCrowsEyeAbility.AbilityName), (se, m, parent) => new ADWD_EuronCrowsEyeAbility(se, m, parent));
            // Worked through: for ADWD_JON_SNOW the one-argument path returns new
            // ADWD_JonSnowAbility(m, ADWD_JonSnowAbility.AbilityName), and each call returns a new
            // object, never a shared one.
            Register(AbilityID.ADWD_JON_SNOW, (m) => new ADWD_JonSnowAbility(m, 
                                ADWD_JonSnowAbility.AbilityName), (se, m, parent) => new ADWD_JonSnowAbility(se, m, parent));
            Register(AbilityID.ADWD_MANCE_RAYDER, (m) => new ADWD_ManceRayderAbility(m, 
                                ADWD_ManceRayderAbility.AbilityName), (se, m, parent) => new ADWD_ManceRayderAbility(se, m, parent));
            Register(AbilityID.ADWD_MARGAERY_TYRELL, (m) => new ADWD_MargaeryTyrellAbility(m, 
                                ADWD_MargaeryTyrellAbility.AbilityName), (se, m, parent) => new ADWD_MargaeryTyrellAbility(se, m, parent));
            Register(AbilityID.ADWD_MELISANDRE, (m) => new ADWD_MelisandreAbility(m, 
                                ADWD_MelisandreAbility.AbilityName), (se, m, parent) => new ADWD_MelisandreAbility(se, m, parent));
            Register(AbilityID.ADWD_PAXTER_REDWYNE, (m) => new ADWD_PaxterRedwyneAbility(m, 
                                ADWD_PaxterRedwyneAbility.AbilityName), (se, m, parent) => new ADWD_PaxterRedwyneAbility(se, m, parent));
            Register(AbilityID.ADWD_QARL_THE_MAID, (m) => new ADWD_QarltheMaidAbility(m, 
                                ADWD_QarltheMaidAbility.AbilityName), (se, m, parent) => new ADWD_QarltheMaidAbility(se, m, parent));
            Register(AbilityID.ADWD_QUENTYN_MARTELL, (m) => new ADWD_QuentynMartellAbility(m, 
                                ADWD_QuentynMartellAbility.AbilityName), (se, m, parent) => new ADWD_QuentynMartellAbility(se, m, parent));
            Register(AbilityID.ADWD_QYBURN, (m) => new ADWD_QyburnAbility(m, 
                                ADWD_QyburnAbility.AbilityName), (se, m, parent) => new ADWD_QyburnAbility(se, m, parent));
            Register(AbilityID.ADWD_RAMSAY_BOLTON, (m) => new ADWD_RamsayBoltonAbility(m, 
                                ADWD_RamsayBoltonAbility.AbilityName), (se, m, parent) => new ADWD_RamsayBoltonAbility(se, m, parent));
            // ADWD_REEK and ADWD_REEK_2 on the next entry are separate keys bound to separate
            // classes, ADWD_ReekAbility and ADWD_ReekAbility2, so each of them only ever builds
            // its own class.
            Register(AbilityID.ADWD_REEK, (m) => new ADWD_ReekAbility(m, 
                                ADWD_ReekAbility.AbilityName), (se, m, parent) => new ADWD_ReekAbility(se, m, parent));
            Register(AbilityID.ADWD_REEK_2, (m) => new ADWD_ReekAbility2(m, 
                                ADWD_ReekAbility2.AbilityName), (se, m, parent) => new ADWD_ReekAbility2(se, m, parent));
            Register(AbilityID.ADWD_RODRIK_THE_READER, (m) => new ADWD_RodriktheReaderAbility(m, 
                                ADWD_RodriktheReaderAbility.AbilityName), (se, m, parent) => new ADWD_RodriktheReaderAbility(se, m, parent));
            Register(AbilityID.ADWD_SER_ADDAM_MARBRAND, (m) => new ADWD_SerAddamMarbrandAbility(m, 
                                ADWD_SerAddamMarbrandAbility.AbilityName), (se, m, parent) => new ADWD_SerAddamMarbrandAbility(se, m, parent));
            // The lambdas use ADWD_SerGerrisDrinkwater as written in three places on this entry,
            // so renaming that class means editing all three, including the AbilityName read.
            Register(AbilityID.ADWD_SER_GERRIS_DRINKWATER, (m) => new ADWD_SerGerrisDrinkwater(m, 
                                ADWD_SerGerrisDrinkwater.AbilityName), (se, m, parent) => new ADWD_SerGerrisDrinkwater(se, m, parent));
            Register(AbilityID.ADWD_SER_ILYN_PAYNE, (m) => new ADWD_SerIlynPayneAbility(m, 
                                ADWD_SerIlynPayneAbility.AbilityName), (se, m, parent) => new ADWD_SerIlynPayneAbility(se, m, parent));
            Register(AbilityID.ADWD_STANNIS_BARATHEON, (m) => new ADWD_StannisBaratheonAbility(m, 
                                ADWD_StannisBaratheonAbility.AbilityName), (se, m, parent) => new ADWD_StannisBaratheonAbility(se, m, parent));
            // WALDER_FREY closes the 24 entries of the first group, which began with
            // CROW_KILLERS_2.
            Register(AbilityID.ADWD_WALDER_FREY, (m) => new ADWD_WalderFreyAbility(m, 
                                ADWD_WalderFreyAbility.AbilityName), (se, m, parent) => new ADWD_WalderFreyAbility(se, m, parent));
            
            //A Feast For Crows Abilities
            Register(AbilityID.AFFC_ALYANE_STONE, (m) => new AFFC_AlyaneStoneAbility(m, 
                                AFFC_AlyaneStoneAbility.AbilityName), (se, m, parent) => new AFFC_AlyaneStoneAbility(se, m, parent));
            // The second group of 29 starts one entry above with AFFC_ALYANE_STONE. Its first ten
            // IDs, through THE_BURDEN_OF_POWER, bind classes named AFFC_ followed by a name.
            Register(AbilityID.AFFC_BRONZE_YOHN_ROYCE, (m) => new AFFC_BronzeYohnRoyceAbility(m, 
                                AFFC_BronzeYohnRoyceAbility.AbilityName), (se, m, parent) => new AFFC_BronzeYohnRoyceAbility(se, m, parent));
            Register(AbilityID.AFFC_LITTLEFINGER, (m) => new AFFC_LittlefingerAbility(m,
                                AFFC_LittlefingerAbility.AbilityName), (se, m, parent) => new AFFC_LittlefingerAbility(se, m, parent));
            Register(AbilityID.AFFC_LYSA_ARRYN, (m) => new AFFC_LysaArrynAbility(m,
                                AFFC_LysaArrynAbility.AbilityName), (se, m, parent) => new AFFC_LysaArrynAbility(se, m, parent));
            Register(AbilityID.AFFC_FAMINE, (m) => new AFFC_FamineAbility(m, 
                                AFFC_FamineAbility.AbilityName), (se, m, parent) => new AFFC_FamineAbility(se, m, parent));
            Register(AbilityID.AFFC_IRONBORN_RAID, (m) => new AFFC_IronbornRaidAbility(m, 
                                AFFC_IronbornRaidAbility.AbilityName), (se, m, parent) => new AFFC_IronbornRaidAbility(se, m, parent));
            Register(AbilityID.AFFC_NEW_INFORMATION, (m) => new AFFC_NewInformationAbility(m, 
                                AFFC_NewInformationAbility.AbilityName), (se, m, parent) => new AFFC_NewInformationAbility(se, m, parent));
            Register(AbilityID.AFFC_RALLY_THE_MEN, (m) => new AFFC_RallytheMenAbility(m, 
                                AFFC_RallytheMenAbility.AbilityName), (se, m, parent) => new AFFC_RallytheMenAbility(se, m, parent));
            Register(AbilityID.AFFC_SHIFTING_AMBITIONS, (m) => new AFFC_ShiftingAmbitionsAbility(m, 
                                AFFC_ShiftingAmbitionsAbility.AbilityName), (se, m, parent) => new AFFC_ShiftingAmbitionsAbility(se, m, parent));
            Register(AbilityID.AFFC_THE_BURDEN_OF_POWER, (m) => new AFFC_TheBurdenofPowerAbility(m, 
                                AFFC_TheBurdenofPowerAbility.AbilityName), (se, m, parent) => new AFFC_TheBurdenofPowerAbility(se, m, parent));
            // The four HOUSE_..._OBJECTIVE IDs bind AFFCHouse classes. As with every other entry,
            // each ID has a class of its own, so no two IDs in this method share a constructor
            // pair.
            Register(AbilityID.AFFC_HOUSE_ARRYN_OBJECTIVE, (m) => new AFFCHouseArrynAbility(m, 
                                AFFCHouseArrynAbility.AbilityName), (se, m, parent) => new AFFCHouseArrynAbility(se, m, parent));
            Register(AbilityID.AFFC_HOUSE_BARATHEON_OBJECTIVE, (m) => new AFFCHouseBaratheonAbility(m, 
                                AFFCHouseBaratheonAbility.AbilityName), (se, m, parent) => new AFFCHouseBaratheonAbility(se, m, parent));
            Register(AbilityID.AFFC_HOUSE_LANNISTER_OBJECTIVE, (m) => new AFFCHouseLannisterAbility(m, 
                                AFFCHouseLannisterAbility.AbilityName), (se, m, parent) => new AFFCHouseLannisterAbility(se, m, parent));
            Register(AbilityID.AFFC_HOUSE_STARK_OBJECTIVE, (m) => new AFFCHouseStarkAbility(m, 
                                AFFCHouseStarkAbility.AbilityName), (se, m, parent) => new AFFCHouseStarkAbility(se, m, parent));
            // The remaining 15 AFFC_OBJECTIVE_ IDs bind AFFC classes whose names follow the ID
            // only loosely. For example, STALWARD_POSITION binds AFFCAStalwardPositionAbility and
            // RIPE_FRUIT binds AFFCARiperFruitAbility, so the mapping has to be read from each
            // line.
            Register(AbilityID.AFFC_OBJECTIVE_FRIENDLY_CONFINES, (m) => new AFFCFriendlyConfinesAbility(m, 
                                AFFCFriendlyConfinesAbility.AbilityName), (se, m, parent) => new AFFCFriendlyConfinesAbility(se, m, parent));
            Register(AbilityID.AFFC_OBJECTIVE_STALWARD_POSITION, (m) => new AFFCAStalwardPositionAbility(m, 
                                AFFCAStalwardPositionAbility.AbilityName), (se, m, parent) => new AFFCAStalwardPositionAbility(se, m, parent));
            Register(AbilityID.AFFC_OBJECTIVE_RIPE_FRUIT, (m) => new AFFCARiperFruitAbility(m, 
                                AFFCARiperFruitAbility.AbilityName), (se, m, parent) => new AFFCARiperFruitAbility(se, m, parent));
            Register(AbilityID.AFFC_OBJECTIVE_A_FIRM_GRIP, (m) => new AFFCAFirmGripAbility(m, 
                                AFFCAFirmGripAbility.AbilityName), (se, m, parent) => new AFFCAFirmGripAbility(se, m, parent));
            Register(AbilityID.AFFC_OBJECTIVE_MOUNTAINOUS_TASK, (m) => new AFFCAMountainousTaskAbility(m, 
                                AFFCAMountainousTaskAbility.AbilityName), (se, m, parent) => new AFFCAMountainousTaskAbility(se, m, parent));
            // Both lambdas must name the same class. If one were swapped, the one-argument and
            // three-argument paths would build different types for the same ID, and the
            // AbilityName passed would belong to a class the other path never builds.
            Register(AbilityID.AFFC_OBJECTIVE_SPREADING_THE_WEALTH, (m) => new AFFCSpreadingtheWealthAbility(m, 
                                AFFCSpreadingtheWealthAbility.AbilityName), (se, m, parent) => new AFFCSpreadingtheWealthAbility(se, m, parent));
            Register(AbilityID.AFFC_OBJECTIVE_THE_PEOPLES_CHOSEN, (m) => new AFFCThePeoplesChosenAbility(m, 
                                AFFCThePeoplesChosenAbility.AbilityName), (se, m, parent) => new AFFCThePeoplesChosenAbility(se, m, parent));
            Register(AbilityID.AFFC_OBJECTIVE_PROTECT_THE_NECK, (m) => new AFFCProtecttheNeckAbility(m, 
                                AFFCProtecttheNeckAbility.AbilityName), (se, m, parent) => new AFFCProtecttheNeckAbility(se, m, parent));
            Register(AbilityID.AFFC_OBJECTIVE_THE_FINAL_HOUR, (m) => new AFFCTheFinalHourAbility(m, 
                                AFFCTheFinalHourAbility.AbilityName), (se, m, parent) => new AFFCTheFinalHourAbility(se, m, parent));
            Register(AbilityID.AFFC_OBJECTIVE_NOTHING_BUT_GHOSTS, (m) => new AFFCNothingbutGhostsAbility(m, 
                                AFFCNothingbutGhostsAbility.AbilityName), (se, m, parent) => new AFFCNothingbutGhostsAbility(se, m, parent));
            Register(AbilityID.AFFC_OBJECTIVE_SUPPORT_THE_CROWNS, (m) => new AFFCSupporttheCrownsAbility(m, 
                                AFFCSupporttheCrownsAbility.AbilityName), (se, m, parent) => new AFFCSupporttheCrownsAbility(se, m, parent));
            Register(AbilityID.AFFC_OBJECTIVE_MERCANTILE_VENTURES, (m) => new AFFCMercantileVenturesAbility(m, 
                                AFFCMercantileVenturesAbility.AbilityName), (se, m, parent) => new AFFCMercantileVenturesAbility(se, m, parent));
            Register(AbilityID.AFFC_OBJECTIVE_AMPLE_HARVEST, (m) => new AFFCAmpleHarvestAbility(m, 
                                AFFCAmpleHarvestAbility.AbilityName), (se, m, parent) => new AFFCAmpleHarvestAbility(se, m, parent));
            Register(AbilityID.AFFC_OBJECTIVE_PULL_THE_WEEDS, (m) => new AFFCPulltheWeedsAbility(m, 
                                AFFCPulltheWeedsAbility.AbilityName), (se, m, parent) => new AFFCPulltheWeedsAbility(se, m, parent));
            // NAVAL_SUPERIORITY is the 53rd and last registration, after which Make returns.
            Register(AbilityID.AFFC_OBJECTIVE_NAVAL_SUPERIORITY, (m) => new AFFCNavalSuperiorityAbility(m, 
                                AFFCNavalSuperiorityAbility.AbilityName), (se, m, parent) => new AFFCNavalSuperiorityAbility(se, m, parent));
        }
    }
}
