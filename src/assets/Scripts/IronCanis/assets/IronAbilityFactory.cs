/*
 * Builds one registry that turns an ability name into a new ability object, either fresh for a
 * match or rebuilt from saved data. All of the work happens in the constructor, which calls the
 * inherited Add once per creation path for every ability class it knows. Each class gets two
 * entries under its own static AbilityName: a one-argument creator that takes only the Match, and
 * a three-argument creator that takes a SerializedEntity, the Match and a parent Entity. Later
 * lookups go through the base EntityFactory, so a name this constructor never registers has no
 * creator here. There is no shared state beyond what the base class keeps, and no call order is
 * needed after construction.
 */
using Canis;
using Canis.entities;
using Canis.messages;
using Canis.utils.ids;
using IronCanis.abilities.WesterosAbilities;

namespace IronCanis.abilities
{
    /// <summary>
    /// The two generic arguments, AbilityID and AbilityDefinition, are handed straight to
    /// EntityFactory; this subclass adds no fields or methods of its own, only the table of
    /// creators filled in below.
    /// </summary>
    public class IronAbilityFactory : EntityFactory<AbilityID, AbilityDefinition>
    {
        /// <summary>
        /// Factory is a class that will take a name and a caller to create a new ability and return it.
        /// </summary>
        public IronAbilityFactory()
        {
            // Pattern repeated for every ability: the first Add registers a creator that makes a
            // brand-new instance from the Match alone. It passes the class's static AbilityName as
            // the constructor's second argument, which is the same value used as the registration
            // key. Renaming the key or the constructor argument on only one side would therefore
            // make the two disagree. Each creator is a lambda that captures nothing, so every call
            // to it runs the constructor again and yields a separate object rather than a shared
            // one.
            Add(DarkWingsDarkWordsAbility.AbilityName, (Match m) => new DarkWingsDarkWordsAbility(m, DarkWingsDarkWordsAbility.AbilityName));
            // The second Add under the same key registers the rebuild path. Because both lambdas
            // declare their parameter types explicitly, C# overload resolution can pick the Add
            // overload matching one parameter or three, so the two entries do not clash at compile
            // time. This creator forwards the SerializedEntity, Match and parent Entity unchanged
            // and passes no name; whatever name the rebuilt object carries is set by that
            // constructor from its inputs, not by this factory.
            Add(DarkWingsDarkWordsAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new DarkWingsDarkWordsAbility(se, m, parent));
            // From here on the same two-line pattern is kept for each class, first the Match-only
            // creator and then the SerializedEntity creator. When adding a new ability, add both
            // lines with the same AbilityName. An ability registered with only one of the two
            // shapes can be produced along only that path, either fresh creation or rebuilding,
            // but not both.
            Add(FeastforCrowsAbility.AbilityName, (Match m) => new FeastforCrowsAbility(m, FeastforCrowsAbility.AbilityName));
            Add(FeastforCrowsAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new FeastforCrowsAbility(se, m, parent));
            Add(GameofThronesAbility.AbilityName, (Match m) => new GameofThronesAbility(m, GameofThronesAbility.AbilityName));
            Add(GameofThronesAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new GameofThronesAbility(se, m, parent));
            Add(MusteringAbility.AbilityName, (Match m) => new MusteringAbility(m, MusteringAbility.AbilityName));
            Add(MusteringAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new MusteringAbility(se, m, parent));
            Add(PuttotheSwordAbility.AbilityName, (Match m) => new PuttotheSwordAbility(m, PuttotheSwordAbility.AbilityName));
            Add(PuttotheSwordAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new PuttotheSwordAbility(se, m, parent));
            Add(RainsofAutumnAbility.AbilityName, (Match m) => new RainsofAutumnAbility(m, RainsofAutumnAbility.AbilityName));
            Add(RainsofAutumnAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new RainsofAutumnAbility(se, m, parent));
            // Every key in this table is read from the class being constructed, never typed as a
            // literal. Copying a pair of lines and changing only the constructor, but not the
            // AbilityName reference in front of it, would register one class under another class's
            // name. Check that both names in each line refer to the same class.
            Add(SeaofStormsAbility.AbilityName, (Match m) => new SeaofStormsAbility(m, SeaofStormsAbility.AbilityName));
            Add(SeaofStormsAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new SeaofStormsAbility(se, m, parent));
            Add(StormofSwordsAbility.AbilityName, (Match m) => new StormofSwordsAbility(m, StormofSwordsAbility.AbilityName));
            Add(StormofSwordsAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new StormofSwordsAbility(se, m, parent));
            Add(SupplyAbility.AbilityName, (Match m) => new SupplyAbility(m, SupplyAbility.AbilityName));
            Add(SupplyAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new SupplyAbility(se, m, parent));
            Add(WebofLiesAbility.AbilityName, (Match m) => new WebofLiesAbility(m, WebofLiesAbility.AbilityName));
            Add(WebofLiesAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new WebofLiesAbility(se, m, parent));
            Add(WildlingsAttackAbility.AbilityName, (Match m) => new WildlingsAttackAbility(m, WildlingsAttackAbility.AbilityName));
            Add(WildlingsAttackAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new WildlingsAttackAbility(se, m, parent));
            Add(WinterisComingAbility.AbilityName, (Match m) => new WinterisComingAbility(m, WinterisComingAbility.AbilityName));
            Add(WinterisComingAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new WinterisComingAbility(se, m, parent));
            // The registrations continue with another run of ability classes in exactly the same
            // shape. Nothing in this factory groups or orders the entries by meaning: the order of
            // Add calls only decides the order in which the base class receives them. Any effect
            // of that order, for example on a repeated key, depends on EntityFactory rather than
            // on this constructor.
            Add(CerseiLannisterAbility.AbilityName, (Match m) => new CerseiLannisterAbility(m, CerseiLannisterAbility.AbilityName));
            Add(CerseiLannisterAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new CerseiLannisterAbility(se, m, parent));
            Add(TyrionLannisterAbility.AbilityName, (Match m) => new TyrionLannisterAbility(m, TyrionLannisterAbility.AbilityName));
            Add(TyrionLannisterAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new TyrionLannisterAbility(se, m, parent));
            Add(SerKevanLannisterAbility.AbilityName, (Match m) => new SerKevanLannisterAbility(m, SerKevanLannisterAbility.AbilityName));
            Add(SerKevanLannisterAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new SerKevanLannisterAbility(se, m, parent));
            Add(TywinLannisterAbility.AbilityName, (Match m) => new TywinLannisterAbility(m, TywinLannisterAbility.AbilityName));
            Add(TywinLannisterAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new TywinLannisterAbility(se, m, parent));
            Add(AshaGreyjoyAbility.AbilityName, (Match m) => new AshaGreyjoyAbility(m, AshaGreyjoyAbility.AbilityName));
            Add(AshaGreyjoyAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new AshaGreyjoyAbility(se, m, parent));
            Add(BalonGreyjoyAbility.AbilityName, (Match m) => new BalonGreyjoyAbility(m, BalonGreyjoyAbility.AbilityName));
            Add(BalonGreyjoyAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new BalonGreyjoyAbility(se, m, parent));
            Add(TheonGreyjoyAbility.AbilityName, (Match m) => new TheonGreyjoyAbility(m, TheonGreyjoyAbility.AbilityName));
            Add(TheonGreyjoyAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new TheonGreyjoyAbility(se, m, parent));
            Add(VictarionGreyjoyAbility.AbilityName, (Match m) => new VictarionGreyjoyAbility(m, VictarionGreyjoyAbility.AbilityName));
            Add(VictarionGreyjoyAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new VictarionGreyjoyAbility(se, m, parent));
            Add(AeronDamphairAbility.AbilityName, (Match m) => new AeronDamphairAbility(m, AeronDamphairAbility.AbilityName));
            Add(AeronDamphairAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new AeronDamphairAbility(se, m, parent));
            Add(PatchfaceAbility.AbilityName, (Match m) => new PatchfaceAbility(m, PatchfaceAbility.AbilityName));
            Add(PatchfaceAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new PatchfaceAbility(se, m, parent));
            Add(SalladhorSaanAbility.AbilityName, (Match m) => new SalladhorSaanAbility(m, SalladhorSaanAbility.AbilityName));
            Add(SalladhorSaanAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new SalladhorSaanAbility(se, m, parent));
            // Each constructor called here takes either (Match, name) or (SerializedEntity, Match,
            // Entity). If any ability class changes its constructor signature, the matching lambda
            // here stops compiling, so that kind of change shows up at build time rather than at
            // lookup.
            Add(SerDavosSeaworthAbility.AbilityName, (Match m) => new SerDavosSeaworthAbility(m, SerDavosSeaworthAbility.AbilityName));
            Add(SerDavosSeaworthAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new SerDavosSeaworthAbility(se, m, parent));
            Add(RenlyBaratheonAbility.AbilityName, (Match m) => new RenlyBaratheonAbility(m, RenlyBaratheonAbility.AbilityName));
            Add(RenlyBaratheonAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new RenlyBaratheonAbility(se, m, parent));
            Add(StannisBaratheonAbility.AbilityName, (Match m) => new StannisBaratheonAbility(m, StannisBaratheonAbility.AbilityName));
            Add(StannisBaratheonAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new StannisBaratheonAbility(se, m, parent));
            Add(CatelynStarkAbility.AbilityName, (Match m) => new CatelynStarkAbility(m, CatelynStarkAbility.AbilityName));
            Add(CatelynStarkAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new CatelynStarkAbility(se, m, parent));
            Add(TheBlackfishAbility.AbilityName, (Match m) => new TheBlackfishAbility(m, TheBlackfishAbility.AbilityName));
            Add(TheBlackfishAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new TheBlackfishAbility(se, m, parent));
            Add(RooseBoltonAbility.AbilityName, (Match m) => new RooseBoltonAbility(m, RooseBoltonAbility.AbilityName));
            Add(RooseBoltonAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new RooseBoltonAbility(se, m, parent));
            Add(RobbStarkAbility.AbilityName, (Match m) => new RobbStarkAbility(m, RobbStarkAbility.AbilityName));
            Add(RobbStarkAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new RobbStarkAbility(se, m, parent));
            Add(NymeriaSandAbility.AbilityName, (Match m) => new NymeriaSandAbility(m, NymeriaSandAbility.AbilityName));
            Add(NymeriaSandAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new NymeriaSandAbility(se, m, parent));
            Add(AriannaMartellAbility.AbilityName, (Match m) => new AriannaMartellAbility(m, AriannaMartellAbility.AbilityName));
            Add(AriannaMartellAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new AriannaMartellAbility(se, m, parent));
            Add(DoranMartellAbility.AbilityName, (Match m) => new DoranMartellAbility(m, DoranMartellAbility.AbilityName));
            Add(DoranMartellAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new DoranMartellAbility(se, m, parent));
            Add(QueenofThornsAbility.AbilityName, (Match m) => new QueenofThornsAbility(m, QueenofThornsAbility.AbilityName));
            Add(QueenofThornsAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new QueenofThornsAbility(se, m, parent));
            Add(SerLorasTyrellAbility.AbilityName, (Match m) => new SerLorasTyrellAbility(m, SerLorasTyrellAbility.AbilityName));
            Add(SerLorasTyrellAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new SerLorasTyrellAbility(se, m, parent));
            Add(MaceTyrellAbility.AbilityName, (Match m) => new MaceTyrellAbility(m, MaceTyrellAbility.AbilityName));
            Add(MaceTyrellAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new MaceTyrellAbility(se, m, parent));
            // This class follows the same two-entry rule as the others, and so do the classes
            // whose names end in a digit below. Nothing in this factory treats any of them
            // differently.
            Add(TutorialEuronCrowsEyeAbility.AbilityName, (Match m) => new TutorialEuronCrowsEyeAbility(m, TutorialEuronCrowsEyeAbility.AbilityName));
            Add(TutorialEuronCrowsEyeAbility.AbilityName, (SerializedEntity se, Match m, Entity parent) => new TutorialEuronCrowsEyeAbility(se, m, parent));
            // Classes with names ending in 0, 1 or 2 are separate types, and each is registered
            // under its own static AbilityName. This factory does not derive one variant from
            // another or choose between them. Which variant is created depends only on the name
            // passed to the base factory's lookup.
            Add(MassingontheMilkwaterAbility0.AbilityName, (Match m) => new MassingontheMilkwaterAbility0(m, MassingontheMilkwaterAbility0.AbilityName));
            Add(MassingontheMilkwaterAbility0.AbilityName, (SerializedEntity se, Match m, Entity parent) => new MassingontheMilkwaterAbility0(se, m, parent));
            Add(MassingontheMilkwaterAbility1.AbilityName, (Match m) => new MassingontheMilkwaterAbility1(m, MassingontheMilkwaterAbility1.AbilityName));
            Add(MassingontheMilkwaterAbility1.AbilityName, (SerializedEntity se, Match m, Entity parent) => new MassingontheMilkwaterAbility1(se, m, parent));
            Add(MassingontheMilkwaterAbility2.AbilityName, (Match m) => new MassingontheMilkwaterAbility2(m, MassingontheMilkwaterAbility2.AbilityName));
            Add(MassingontheMilkwaterAbility2.AbilityName, (SerializedEntity se, Match m, Entity parent) => new MassingontheMilkwaterAbility2(se, m, parent));
            Add(SkinchangerScoutAbility0.AbilityName, (Match m) => new SkinchangerScoutAbility0(m, SkinchangerScoutAbility0.AbilityName));
            Add(SkinchangerScoutAbility0.AbilityName, (SerializedEntity se, Match m, Entity parent) => new SkinchangerScoutAbility0(se, m, parent));
            Add(SkinchangerScoutAbility1.AbilityName, (Match m) => new SkinchangerScoutAbility1(m, SkinchangerScoutAbility1.AbilityName));
            Add(SkinchangerScoutAbility1.AbilityName, (SerializedEntity se, Match m, Entity parent) => new SkinchangerScoutAbility1(se, m, parent));
            Add(SkinchangerScoutAbility2.AbilityName, (Match m) => new SkinchangerScoutAbility2(m, SkinchangerScoutAbility2.AbilityName));
            Add(SkinchangerScoutAbility2.AbilityName, (SerializedEntity se, Match m, Entity parent) => new SkinchangerScoutAbility2(se, m, parent));
            // This family has only the 0 and 1 variants registered, while the neighbouring
            // families register 0, 1 and 2. A name for any further variant would find no creator
            // in this table.
            Add(PreemptiveRaidAbility0.AbilityName, (Match m) => new PreemptiveRaidAbility0(m, PreemptiveRaidAbility0.AbilityName));
            Add(PreemptiveRaidAbility0.AbilityName, (SerializedEntity se, Match m, Entity parent) => new PreemptiveRaidAbility0(se, m, parent));
            Add(PreemptiveRaidAbility1.AbilityName, (Match m) => new PreemptiveRaidAbility1(m, PreemptiveRaidAbility1.AbilityName));
            Add(PreemptiveRaidAbility1.AbilityName, (SerializedEntity se, Match m, Entity parent) => new PreemptiveRaidAbility1(se, m, parent));
            Add(TheHordeDescendsAbility0.AbilityName, (Match m) => new TheHordeDescendsAbility0(m, TheHordeDescendsAbility0.AbilityName));
            Add(TheHordeDescendsAbility0.AbilityName, (SerializedEntity se, Match m, Entity parent) => new TheHordeDescendsAbility0(se, m, parent));
            Add(TheHordeDescendsAbility1.AbilityName, (Match m) => new TheHordeDescendsAbility1(m, TheHordeDescendsAbility1.AbilityName));
            Add(TheHordeDescendsAbility1.AbilityName, (SerializedEntity se, Match m, Entity parent) => new TheHordeDescendsAbility1(se, m, parent));
            Add(TheHordeDescendsAbility2.AbilityName, (Match m) => new TheHordeDescendsAbility2(m, TheHordeDescendsAbility2.AbilityName));
            Add(TheHordeDescendsAbility2.AbilityName, (SerializedEntity se, Match m, Entity parent) => new TheHordeDescendsAbility2(se, m, parent));
            // The numbered families keep the same pairing as the unnumbered classes: two
            // consecutive lines per class, the fresh creator first and the rebuild creator second.
            // Removing one line of a pair leaves that variant able to take only the remaining
            // path.
            Add(MammothRidersAbility0.AbilityName, (Match m) => new MammothRidersAbility0(m, MammothRidersAbility0.AbilityName));
            Add(MammothRidersAbility0.AbilityName, (SerializedEntity se, Match m, Entity parent) => new MammothRidersAbility0(se, m, parent));
            Add(MammothRidersAbility1.AbilityName, (Match m) => new MammothRidersAbility1(m, MammothRidersAbility1.AbilityName));
            Add(MammothRidersAbility1.AbilityName, (SerializedEntity se, Match m, Entity parent) => new MammothRidersAbility1(se, m, parent));
            Add(MammothRidersAbility2.AbilityName, (Match m) => new MammothRidersAbility2(m, MammothRidersAbility2.AbilityName));
            Add(MammothRidersAbility2.AbilityName, (SerializedEntity se, Match m, Entity parent) => new MammothRidersAbility2(se, m, parent));
            Add(RattleshirtsRaidersAbility0.AbilityName, (Match m) => new RattleshirtsRaidersAbility0(m, RattleshirtsRaidersAbility0.AbilityName));
            Add(RattleshirtsRaidersAbility0.AbilityName, (SerializedEntity se, Match m, Entity parent) => new RattleshirtsRaidersAbility0(se, m, parent));
            Add(RattleshirtsRaidersAbility1.AbilityName, (Match m) => new RattleshirtsRaidersAbility1(m, RattleshirtsRaidersAbility1.AbilityName));
            Add(RattleshirtsRaidersAbility1.AbilityName, (SerializedEntity se, Match m, Entity parent) => new RattleshirtsRaidersAbility1(se, m, parent));
            Add(RattleshirtsRaidersAbility2.AbilityName, (Match m) => new RattleshirtsRaidersAbility2(m, RattleshirtsRaidersAbility2.AbilityName));
            Add(RattleshirtsRaidersAbility2.AbilityName, (SerializedEntity se, Match m, Entity parent) => new RattleshirtsRaidersAbility2(se, m, parent));
            // The last family registers two variants, 0 and 1, each with both creators, like the
            // others. Once this constructor returns, the factory holds every entry it will ever
            // get from this class; nothing else here adds or removes creators afterwards.
            Add(CrowKillersAbility0.AbilityName, (Match m) => new CrowKillersAbility0(m, CrowKillersAbility0.AbilityName));
            Add(CrowKillersAbility0.AbilityName, (SerializedEntity se, Match m, Entity parent) => new CrowKillersAbility0(se, m, parent));
            // Last registrations in the table: the factory is fully populated as soon as the
            // constructor finishes, so callers can use it immediately after new
            // IronAbilityFactory().
            Add(CrowKillersAbility1.AbilityName, (Match m) => new CrowKillersAbility1(m, CrowKillersAbility1.AbilityName));
            Add(CrowKillersAbility1.AbilityName, (SerializedEntity se, Match m, Entity parent) => new CrowKillersAbility1(se, m, parent));
        }
    }
}
