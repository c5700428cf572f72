/*
 * Builds the registry of every game archetype as a lazily created singleton and routes entity
 * creation and deserialization to those archetypes. The private constructor sets the Iron ability
 * and trigger factories, runs the base configuration, then hands itself to ArchetypesSingleton.
 * AllArchetypes fills the archs array, rejects duplicate IDs and points each archetype back at
 * this registry as it yields it. The creation overloads find archetypes by ID through the base Get
 * and cast them to IronArchetype before building. FindArchetypeWithName scans the same archs
 * array, so it depends on AllArchetypes having been enumerated first.
 */
using System;
using System.Collections.Generic;
using Canis.utils.ids;
using Canis.utils.localization;
using Canis.attributes;
using canis.archetypes;
using IronCanis.archetypes;
using IronCanis.archetypes.cardArchs;
using IronCanis.archetypes.cardArchs.ADanceWithDragons;
using IronCanis.archetypes.cardArchs.AFeastForCrows.objectives;
using IronCanis.archetypes.cardArchs.AFeastForCrows;
using IronCanis.archetypes.cardArchs.Tutorial;
using IronCanis.archetypes.cardArchs.Vassals;
using IronCanis.archetypes.houseArchs;
using IronCanis.archetypes.houseArchs.ADanceWithDragons;
using IronCanis.archetypes.houseArchs.AFeastForCrows;
using IronCanis.archetypes.houseArchs.Campaign;
using IronCanis.archetypes.houseArchs.Tutorial;
using IronCanis.archetypes.houseArchs.C3;
using IronCanis.archetypes.houseArchs.C3TutorialWithStartingValyria;
using IronCanis.archetypes.houseArchs.Vassals;
using IronCanis.archetypes.neutralForceTokens;
using IronCanis.archetypes.tidesOfBattle;
using IronCanis.archetypes.mapArchs;
using IronCanis.abilities;
using Canis;
using Canis.entities;

namespace IronCanis.archetypes
{
    public class IronArchetypes : Archetypes
    {
        /// <summary>
        /// The two factory fields are assigned before base.Configure runs, so they are already set
        /// for anything that runs during the base configuration.
        /// </summary>
        public override void Configure()
        {
            abilityFactory = new IronAbilityFactory();
            triggerFactory = new IronTriggerFactory();
            base.Configure();
        }

        /// <summary>
        /// This is an iterator, so none of its body runs until a caller enumerates the result. Each
        /// new enumeration builds a fresh set of archetype instances, replaces archs and runs the
        /// duplicate check again.
        /// </summary>
        public override IEnumerable<Archetype> AllArchetypes()
        {
            // The yield order follows the order of this array. Assigning it to archs is what later
            // lookups such as FindArchetypeWithName scan.
            archs = new IronArchetype[]
           {
               new BayofIceMapNode(),
               new CastleBlackMapNode(),
               new TheShiveringSeaMapNode(),
               new KarholdMapNode(),
               new WinterfellMapNode(),
               new TheStonyShoreMapNode(),
               new WhiteHarborMapNode(),
               new WidowsWatchMapNode(),
               new TheNarrowSeaMapNode(),
               new SunsetSeaMapNode(),
               new FlintsFingerMapNode(),
               new GreywaterWatchMapNode(),
               new MoatCailinMapNode(),
               new IronmansBayMapNode(),
               new PykeMapNode(),
               new SeagardMapNode(),
               new TheTwinsMapNode(),
               new TheFingersMapNode(),
               new TheGoldenSoundMapNode(),
               new LannisportMapNode(),
               new RiverrunMapNode(),
               new TheMountainsoftheMoonMapNode(),
               new TheEyrieMapNode(),
               new SearoadMarchesMapNode(),
               new StoneySeptMapNode(),
               new HarrenhalMapNode(),
               new CrackclawPointMapNode(),
               new ShipbreakerBayMapNode(),
               new BlackwaterBayMapNode(),
               new DragonstoneMapNode(),
               new BlackwaterMapNode(),
               new KingsLandingMapNode(),
               new HighgardenMapNode(),
               new TheReachMapNode(),
               new KingswoodMapNode(),
               new OldtownMapNode(),
               new DornishMarchesMapNode(),
               new TheBonewayMapNode(),
               new StormsEndMapNode(),
               new EastSummerSeaMapNode(),
               new SeaofDorneMapNode(),
               new RedwyneStraightsMapNode(),
               new ThreeTowersMapNode(),
               new PrincesPassMapNode(),
               new TheArborMapNode(),
               new StarfallMapNode(),
               new YronwoodMapNode(),
               new SaltShoreMapNode(),
               new SunspearMapNode(),
               new WestSummerSeaMapNode(),
               new HouseBaratheon(),
               new HouseGreyjoy(),
               new HouseLannister(),
               new HouseMartell(),
               new HouseStark(),
               new HouseTyrell(),
               new FootmanArchetype(),
               new KnightArchetype(),
               new ShipArchetype(),
               new SiegeEngineArchetype(),
               new HousePowerArchetype(),
               new WinterisComing(),
               new AThroneofBlades(),
               new Supply(),
               new LastDaysofSummer(),
               new Mustering(),
               new DarkWingsDarkWords(),
               new GameofThrones(),
               new LastDaysofSummerTwo(),
               new ClashofKings(),
               new WinterisComingTwo(),
               new WebofLies(),
               new RainsofAutumn(),
               new SeaofStorms(),
               new StormofSwords(),
               new FeastforCrows(),
               new PuttotheSword(),
               new WildlingsAttack(),
               new RattleshirtsRaiders(),
               new MassingontheMilkwater(),
               new MammothRiders(),
               new SkinchangerScout(),
               new PreemptiveRaid(),
               new AKingBeyondtheWall(),
               new SilenceattheWall(),
               new TheHordeDescends(),
               new CrowKillers(),
               new QueenofThorns(),
               new AlesterFlorent(),
               new MargaeryTyrell(),
               new SerGarlanTyrell(),
               new RandyllTarly(),
               new SerLorasTyrell(),
               new MaceTyrell(),
               new DoranMartell(),
               new ArianneMartell(),
               new NymeriaSand(),
               new Darkstar(),
               new ObaraSand(),
               new AreoHotah(),
               new TheRedViper(),
               new CerseiLannister(),
               new SerKevanLannister(),
               new TyrionLannister(),
               new TheHound(),
               new SerJaimeLannister(),
               new SerGregorClegane(),
               new TywinLannister(),
               new Patchface(),
               new Melisandre(),
               new SalladhorSaan(),
               new SerDavosSeaworth(),
               new BrienneofTarth(),
               new RenlyBaratheon(),
               new StannisBaratheon(),
               new CatelynStark(),
               new TheBlackfish(),
               new SerRodrickCassel(),
               new RooseBolton(),
               new GreatjonUmber(),
               new RobbStark(),
               new EddardStark(),
               new AeronDamphair(),
               new DagmerCleftjaw(),
               new AshaGreyjoy(),
               new BalonGreyjoy(),
               new TheonGreyjoy(),
               new VictarionGreyjoy(),
               new EuronCrowsEye(),
               new ThreeTowersOne(),
               new ThreeTowersTwo(),
               new Pyke(),
               new DornishMarchesOne(),
               new DornishMarchesTwo(),
               new HighGarden(),
               new YronwoodOne(),
               new YronwoodTwo(),
               new PrincesPassOne(),
               new PrincesPassTwo(),
               new KingsLandingOne(),
               new KingsLandingTwo(),
               new StormsEndOne(),
               new StormsEndTwo(),
               new OldtownOne(),
               new OldtownTwo(),
               new TheBonewayOne(),
               new TheBonewayTwo(),
               new StarfallOne(),
               new StarfallTwo(),
               new TheEyrieOne(),
               new TheEyrieTwo(),
               new SunspearOne(),
               new SunspearTwo(),
               new SaltShoreOne(),
               new SaltShoreTwo(),
               new SunspearGarrison(),
               new WinterfellGarrison(),
               new HighGardenGarrison(),
               new LannisportGarrison(),
               new DragonstoneGarrison(),
               new PykeGarrison(),
               new ConsolidatePowerArchetype(),
               new ConsolidatePowerPlusArchetype(),
               new DefenseArchetype(),
               new DefensePlusArchetype(),
               new MarchNegOneArchetype(),
               new MarchPlusOneArchetype(),
               new MarchZeroArchetype(),
               new RaidArchetype(),
               new RaidPlusArchetype(),
               new SupportArchetype(),
               new SupportPlusArchetype(),
               new VanillaMarchArchetype(),
               new ADWDOldtownGarrison(),
               new ADWDStormsEndGarrison(),
               new AFFCKingsLandingGarrison(),
               new AFFCTheEyrieGarrison(),
               new EmptyArchetype(),
               new Game1Greyjoy(),
               new Game1Stark(),
               new Game2Greyjoy(),
               new Game2Stark(),
               new LastDaysofSummerThree(),
               new TutorialEuronCrowsEye(),
               new TutorialVanillaAshaGreyjoy(),
               new TutorialVanillaBalonGreyjoy(),
               new TutorialVanillaTheonGreyjoy(),
               new TutorialVanillaAeronDamphair(),
               new TutorialVanillaEuronCrowsEye(),
               new TutorialVanillaDagmerCleftjaw(),
               new TutorialVanillaVictarionGreyjoy(),
               new TutorialVanillaRobbStark(),
               new TutorialVanillaEddardStark(),
               new TutorialVanillaRooseBolton(),
               new TutorialVanillaCatelynStark(),
               new TutorialVanillaTheBlackfish(),
               new TutorialVanillaGreatjonUmber(),
               new TutorialVanillaSerRodrickCassel(),
               new TutorialDWDWithNormalStartingStark(),
               new TutorialDWDWithNormalStartingTyrell(),
               new TutorialDWDWithNormalStartingGreyjoy(),
               new TutorialDWDWithNormalStartingMartell(),
               new TutorialDWDWithNormalStartingBaratheon(),
               new TutorialDWDWithNormalStartingLannister(),
               new TutorialLastDaysofSummerOne(),
               new TutorialLastDaysofSummerTwo(),
               new C1Baratheon(),
               new C1Greyjoy(),
               new C1Lannister(),
               new C1Stark(),
               new C2Lannister(),
               new C2Stark(),
               new C3Lannister(),
               new Campaign3KingsLandingGarrison(),
               new C5Tyrell(),
               new C5Greyjoy(),
               new C6Lannister(),
               new C6Tyrell(),
               new C7Stark(),
               new C7Greyjoy(),
               new C7Tyrell(),
               new C7Martell(),
               new C7Baratheon(),
               new C7Lannister(),
               new C9Greyjoy(),
               new C9Stark(),
               new C9Tyrell(),
               new C9Lannister(),
               new CampaignWildfireArchetype(),
               new C10Greyjoy(),
               new C10Stark(),
               new ADWDStark(),
               new ADWDTyrell(),
               new ADWDGreyjoy(),
               new ADWDMartell(),
               new ADWDBaratheon(),
               new ADWDLannister(),
               new ADWDMaceTyrell(),
               new ADWDRandyllTarly(),
               new ADWDWillasTyrell(),
               new ADWDSerJonFossoway(),
               new ADWDPaxterRedwyne(),
               new ADWDMargaeryTyrell(),
               new ADWDQueenofThorns(),
               new ADWDNymeriaSand(),
               new ADWDQuentynMartell(),
               new ADWDSerGerrisDrinkwater(),
               new ADWDBigMan(),
               new ADWDBastardofGodsgrace(),
               new ADWDAreoHotah(),
               new ADWDDoranMartell(),
               new ADWDSerKevanLannister(),
               new ADWDSerJaimeLannister(),
               new ADWDDavenLannister(),
               new ADWDSerIlynPayne(),
               new ADWDQyburn(),
               new ADWDSerAddamMarbrand(),
               new ADWDCerseiLannister(),
               new ADWDStannisBaratheon(),
               new ADWDManceRayder(),
               new ADWDSerAxellFlorent(),
               new ADWDSerDavosSeaworth(),
               new ADWDBastardofNightsong(),
               new ADWDJonSnow(),
               new ADWDMelisandre(),
               new ADWDRooseBolton(),
               new ADWDRamsayBolton(),
               new ADWDDamonDanceForMe(),
               new ADWDReek(),
               new ADWDWalderFrey(),
               new ADWDBlackWalder(),
               new ADWDSteelshanksWalton(),
               new ADWDEuronCrowsEye(),
               new ADWDAeronDamphair(),
               new ADWDVictarionGreyjoy(),
               new ADWDSerHarrasHarlaw(),
               new ADWDAshaGreyjoy(),
               new ADWDQarltheMaid(),
               new ADWDRodriktheReader(),
               new AFFCStark(),
               new AFFCBaratheon(),
               new AFFCLannister(),
               new AFFCArryn(),
               new AFFCLysaArryn(),
               new AFFCAlayneStone(),
               new AFFCLothorBrune(),
               new AFFCNestorRoyce(),
               new AFFCLynCorbray(),
               new AFFCLittlefinger(),
               new AFFCBronzeYohnRoyce(),
               new AFFCRallytheMen(),
               new AFFCTheBurdenofPower(),
               new AFFCFamine(),
               new AFFCMustering(),
               new AFFCIronbornRaid(),
               new AFFCNewInformation(),
               new AFFCShiftingAmbitions(),
               new AFFCArrynHouseObjective(),
               new AFFCBaratheonHouseObjective(),
               new AFFCLannisterHouseObjective(),
               new AFFCStarkHouseObjective(),
               new AFFCFriendlyConfines(),
               new AFFCAStalwardPosition(),
               new AFFCARiperFruit(),
               new AFFCAFirmGrip(),
               new AFFCAMountainousTask(),
               new AFFCSpreadingtheWealth(),
               new AFFCThePeoplesChosen(),
               new AFFCProtecttheNeck(),
               new AFFCTheFinalHour(),
               new AFFCNothingbutGhosts(),
               new AFFCSupporttheCrowns(),
               new AFFCMercantileVentures(),
               new AFFCAmpleHarvest(),
               new AFFCPulltheWeeds(),
               new AFFCNavalSuperiority(),
               new AFFCTheRaven(),
               new AFFCTheThrone(),
               new AFFCTheBlade(),
               new AFFCHoldCourt(),
               new AFFCCrossingGuard(),
               new AFFCCavalryCharge(),
               new AFFCArborGold(),
               new AFFCLandGrab(),
               new AFFCHomeInvasion(),
               new AFFCBackdoorPolitics(),
               new AFFCStoptheStorm(),
               new AFFCExtendYourReach(),
               new AFFCTaketheBlack(),
               new TidesOneStrOneFort(),
               new TidesOneStrOneSword(),
               new TidesThreeStr(),
               new TidesTwoStr(),
               new TidesZeroStr(),
               new TidesZeroStrOneSkull(),
               new HouseArrynVassal(),
               new HouseBaratheonVassal(),
               new HouseGreyjoyVassal(),
               new HouseLannisterVassal(),
               new HouseMartellVassal(),
               new HouseStarkVassal(),
               new HouseTyrellVassal(),
               new RaidSupportOneArchetype(),
               new DefenseThreeArchetype(),
               new DefenseOneMusterArchetype(),
               new Varys(),
               new JaqenHghar(),
               new JanosSlynt(),
               new JonConnington(),
               new SyrioForel(),
               new BericDondarrion(),
               new Bronn(),
           };

            // The set lives only for one enumeration. It compares IDs with ArchetypeID's own
            // Equals and GetHashCode, so what counts as a duplicate depends on that type's
            // definition of equality.
            var sanityCheck = new HashSet<ArchetypeID>();
            foreach (IronArchetype arch in archs)
            {
                // HashSet.Add returns false when an equal ID is already present. The exception is
                // thrown partway through enumeration, so archetypes yielded before the duplicate
                // have already been handed out and linked to this registry.
                if (!sanityCheck.Add(arch.ArchetypeID))
                {
                    // The message appends the archetype's ToString output so the clashing entry
                    // can be identified.
                    throw new Exception("Duplicate key for archetype:" + arch);
                }
                // The back-link is set before yielding, so a consumer already sees it on every
                // archetype it receives.
                arch.archetypes = this;
                yield return arch;
            }
        }

        /// <summary>
        /// A linear scan that returns the first archetype whose lowercased Name attribute contains
        /// searchStr. searchStr itself is not lowercased, so callers must pass lowercase text. For
        /// a name "Robb Stark", "stark" matches but "Stark" does not. An empty searchStr matches
        /// the first archetype, because string.Contains("") is true. The method returns null when
        /// nothing matches. archs must already have been filled by enumerating AllArchetypes;
        /// otherwise the foreach has nothing to iterate and throws on the null array.
        /// </summary>
        public IronArchetype FindArchetypeWithName(string searchStr)
        {
            foreach (IronArchetype arch in archs)
            {
                // The Name value is converted to string through LocalizableText's explicit
                // conversion, and ToLowerInvariant keeps the comparison independent of the current
                // culture.
                if (((string)arch.GetAttributeValue<LocalizableText>(TCAttributes.Name, null)).ToLowerInvariant().Contains(searchStr))
                {
                    return arch;
                }
            }
            return null;
        }

        /// <summary>
        /// Construction is only reachable through Instance. Configure runs before the object is
        /// registered with ArchetypesSingleton, so the registered instance already has its
        /// factories set.
        /// </summary>
        private IronArchetypes()
        {
            Configure();
            ArchetypesSingleton.setArchetypes(this);
        }

        /// <summary>
        /// Holds the single registry. It stays null until Instance is first read.
        /// </summary>
        private static IronArchetypes _instance;

        /// <summary>
        /// The first read constructs, configures and registers the registry. Every later read
        /// returns the same stored object, because the null-coalescing assignment only runs while
        /// _instance is null.
        /// </summary>
        public static IronArchetypes Instance
        {
            get
            {
                return _instance ?? (_instance = new IronArchetypes());
            }
        }

        /// <summary>
        /// Resolves the ID through the base Get and delegates to the Archetype overload. The cast
        /// throws InvalidCastException if the archetype found for that ID is not an IronArchetype.
        /// </summary>
        public override Entity CreateEntity(ArchetypeID archID, Match m, PlayerEntity player, Entity parent)
        {
            return CreateEntity((IronArchetype)Get(archID),m,player,parent);
        }

        /// <summary>
        /// Construction is delegated entirely to the archetype's Build, which receives the match,
        /// owning player and parent. There is no null check, so a null arch throws here.
        /// </summary>
        public override Entity CreateEntity(Archetype arch, Match m, PlayerEntity player, Entity parent)
        {
            return arch.Build(m, player, parent);

        }

        /// <summary>
        /// Resolves and casts the archetype once, then delegates to the looping overload. N
        /// entities therefore cost a single lookup rather than N lookups.
        /// </summary>
        public override void CreateEntities(ArchetypeID archID, Match m, PlayerEntity player, Entity parent, int num)
        {
            CreateEntities((IronArchetype)Get(archID), m, player, parent,num);
        }

        /// <summary>
        /// Rebuilds an entity from its serialized form through the archetype's constructEntity
        /// rather than Build. No player is passed, so whatever the serialized data holds is the
        /// only other input besides the match and parent.
        /// </summary>
        public override Entity DeserializeEntity(ArchetypeID archID, Canis.messages.SerializedEntity se, Match m, Entity parent)
        {
            return ((IronArchetype)Get(archID)).constructEntity(se, m, parent);
        }

        /// <summary>
        /// Calls CreateEntity num times, and each call builds an independent entity. The created
        /// entities are not collected or returned. When num is zero or negative the loop body never
        /// runs and nothing is created, for example num = 3 gives three Build calls and num = 0
        /// gives none.
        /// </summary>
        public override void CreateEntities(Archetype arch, Match m, PlayerEntity player, Entity parent, int num)
        {
            for (int i = 0; i < num; i++)
            {
                CreateEntity(arch, m, player, parent);
            }
        }

        /// <summary>
        /// Holds the array from the most recent AllArchetypes enumeration, and stays null until
        /// that first enumeration happens.
        /// </summary>
        private IronArchetype[] archs;
        /// <summary>
        /// Public, so other code can read or replace the factories after construction. They are
        /// assigned in Configure.
        /// </summary>
        public IronAbilityFactory abilityFactory;
        public IronTriggerFactory triggerFactory;
    }
}
