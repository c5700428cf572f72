/*
 * Fills an ability factory's registry by pairing each ability class and each numbered category
 * class with two construction lambdas, keyed by that class's static AbilityName. RegisterTypes is
 * the only member, and it consists entirely of RegisterType calls. While it runs, no lambda is
 * invoked and no ability is built; each call only hands over a key and two lambdas. The
 * one-argument lambda builds an instance from m, a name and the default PlayerEntity value. The
 * three-argument lambda forwards se, m and parent unchanged. Ability classes come first and the
 * category classes follow them, all in the same three-part shape.
 */
using Canis;
using Canis.entities;
using Canis.messages;
using Canis.utils.ids;
using IronCanis.abilities.WesterosAbilities;

namespace IronCanis.abilities
{
    /// <summary>
    /// Specialises the generic entity factory for AbilityID keys and AbilityDefinition data and
    /// declares nothing except the RegisterTypes override. Any lookup or creation logic therefore
    /// lives outside this class. What this class adds is exactly the set of key-to-constructor
    /// pairs registered below, so adding, removing or rewiring an ability here changes which class
    /// a key produces and nothing else.
    /// </summary>
    public class IronAbilityFactory : EntityFactory<AbilityID, AbilityDefinition>
    {
        /// <summary>
        /// Overrides the base hook with a flat run of RegisterType calls that take their arguments
        /// in one fixed order: key, one-argument factory, three-argument factory. No call depends
        /// on a value produced by another call, and no branching or looping happens. To add an
        /// ability, add one more call of the same shape. Every identifier in that block must name
        /// the same class, because the key and the constructors are written out by hand each time.
        /// </summary>
        public override void RegisterTypes()
        {
            //ability types
            RegisterType
                (AThroneOfBladesAbility.AbilityName, m => new AThroneOfBladesAbility(m, AThroneOfBladesAbility.AbilityName,
                    default(PlayerEntity)), (se, m, parent) => new AThroneOfBladesAbility(se, m, parent));
            // Same shape as the block above. The key is read from ClashofKingsAbility.AbilityName,
            // and that same member is passed again as the name argument of the one-argument
            // constructor. As a result, an instance built through that path carries the name it
            // was registered under. This holds as long as the member returns the same value on
            // each read.
            RegisterType
                (ClashofKingsAbility.AbilityName, m => new ClashofKingsAbility(m, ClashofKingsAbility.AbilityName,
                    default(PlayerEntity)), (se, m, parent) => new ClashofKingsAbility(se, m, parent));
            // RandomTarget has no Ability suffix but is registered in exactly the same way. The
            // only requirements this call places on a class are a static AbilityName and the two
            // constructor overloads used in the lambdas: one taking m, a name and a PlayerEntity,
            // and one taking se, m and parent. The class name itself plays no part.
            RegisterType
                (RandomTarget.AbilityName, m => new RandomTarget(m, RandomTarget.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new RandomTarget(se, m, parent));
            // Worked trace: invoking the first factory with a value v evaluates new
            // PickTargetAbility(v, PickTargetAbility.AbilityName, default(PlayerEntity)). Invoking
            // the second with (a, b, p) evaluates new PickTargetAbility(a, b, p). On the second
            // path the parent p is forwarded unchanged and this call passes no name argument. Any
            // name on that instance must come from a, b, p or the constructor itself.
            RegisterType
                (PickTargetAbility.AbilityName, m => new PickTargetAbility(m, PickTargetAbility.AbilityName,
                    default(PlayerEntity)), (se, m, parent) => new PickTargetAbility(se, m, parent));
            // The three-argument lambda performs no checks, conversions or defaults of its own. It
            // passes se, m and parent to the IntroAbility constructor in the order received. Any
            // handling of a missing parent or unexpected input, if there is any, happens inside
            // that constructor and not here.
            RegisterType
                (IntroAbility.AbilityName,
                    m => new IntroAbility(m, IntroAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new IntroAbility(se, m, parent));
            // Only the line layout differs from the neighbouring blocks: the opening parenthesis
            // sits on the RegisterType line. The argument order (key, one-argument lambda,
            // three-argument lambda) is the same, and that order is what RegisterType's parameter
            // list requires. The layout style varies throughout the file without any effect on
            // behaviour.
            RegisterType(
                HelpRestoreEdgeAbility.AbilityName,
                m => new HelpRestoreEdgeAbility(m, HelpRestoreEdgeAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new HelpRestoreEdgeAbility(se, m, parent));
            // The key argument is evaluated once, when this call executes. The
            // ConfirmTheoneAbility.AbilityName inside the first lambda is read again every time
            // that lambda is invoked. Both expressions read the same static member, so they agree
            // unless its value changes between the two reads.
            RegisterType(ConfirmTheoneAbility.AbilityName,
                m => new ConfirmTheoneAbility(m, ConfirmTheoneAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new ConfirmTheoneAbility(se, m, parent));
            RegisterType(ApproveClusterAbility.AbilityName,
                m => new ApproveClusterAbility(m, ApproveClusterAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new ApproveClusterAbility(se, m, parent));
            RegisterType(AprroveCmpCardsAbility.AbilityName,
                m => new AprroveCmpCardsAbility(m, AprroveCmpCardsAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AprroveCmpCardsAbility(se, m, parent));
            // This registration is independent of the ones around it. It reads no result of an
            // earlier call and produces nothing that a later call uses. Within this method, moving
            // the block up or down changes only the order in which RegisterType is invoked.
            RegisterType(MoveDroppedCardAbility.AbilityName,
                m => new MoveDroppedCardAbility(m, MoveDroppedCardAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new MoveDroppedCardAbility(se, m, parent));
            // To add a similar ability, copy a block like this and replace
            // PickYarrowClusterAbility in all four places it appears: the key, the first new
            // expression, the name argument, and the second new expression. Missing one place can
            // leave a key that builds a different class from the one it names.
            RegisterType(PickYarrowClusterAbility.AbilityName,
                m => new PickYarrowClusterAbility(m, PickYarrowClusterAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new PickYarrowClusterAbility(se, m, parent));
            // The white and red orb movers are separate classes, and each is keyed by its own
            // AbilityName. Each block must keep its own class in all four positions. Pairing
            // MoveWhiteOrbAbility's key with a MoveRedOrbAbility constructor may still compile and
            // would then build the other type.
            RegisterType(MoveWhiteOrbAbility.AbilityName,
                m => new MoveWhiteOrbAbility(m, MoveWhiteOrbAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new MoveWhiteOrbAbility(se, m, parent));
            RegisterType
            (MoveRedOrbAbility.AbilityName,
                m => new MoveRedOrbAbility(m, MoveRedOrbAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new MoveRedOrbAbility(se, m, parent));
            // These lambdas use only static members and their own parameters. They hold no
            // reference to the factory instance that registered them, so a ConfirmReturnAbility
            // built through either lambda does not depend on which factory object ran this method.
            RegisterType
            (ConfirmReturnAbility.AbilityName,
                m => new ConfirmReturnAbility(m, ConfirmReturnAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new ConfirmReturnAbility(se, m, parent));
            // On the one-argument path, the third constructor argument is written explicitly as
            // the default PlayerEntity value. A caller that needs a PickForMayorAbility tied to a
            // particular parent has to go through the three-argument lambda, because it is the
            // only one of the two that accepts a parent.
            RegisterType
            (PickForMayorAbility.AbilityName,
                m => new PickForMayorAbility(m, PickForMayorAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new PickForMayorAbility(se, m, parent));
            // The first lambda's constructor call is wrapped over two lines only for length. It
            // still passes exactly three arguments: m, the class's AbilityName, and the default
            // PlayerEntity value, matching the other blocks.
            RegisterType
            (ApproveLordWhoKnlewTooLittleAbility.AbilityName,
                m => new ApproveLordWhoKnlewTooLittleAbility(m, ApproveLordWhoKnlewTooLittleAbility.AbilityName,
                    default(PlayerEntity)),
                (se, m, parent) => new ApproveLordWhoKnlewTooLittleAbility(se, m, parent));
            RegisterType
            (ApproveClusterAbility.AbilityName,
                m => new ApproveClusterAbility(m, ApproveClusterAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new ApproveClusterAbility(se, m, parent));
            // Both lambdas run new on every invocation, so each call yields a distinct
            // PickOldWickAbility object. Nothing in this method caches, pools or reuses instances,
            // and no state is shared between objects built from the same registration.
            RegisterType
            (PickOldWickAbility.AbilityName,
                m => new PickOldWickAbility(m, PickOldWickAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new PickOldWickAbility(se, m, parent));
            // RPApproveClusterAbility is a separate class from ApproveClusterAbility. Its key
            // comes from its own AbilityName, and both lambdas here build only
            // RPApproveClusterAbility, so a lookup under this key yields this class and not the
            // one without the prefix.
            RegisterType
            (RPApproveClusterAbility.AbilityName,
                m => new RPApproveClusterAbility(m, RPApproveClusterAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new RPApproveClusterAbility(se, m, parent));
            // ConfirmModAbility, ConfirmModUpErrant and ConfirmMod9Ability, registered a few
            // blocks below, are three distinct classes, and each is keyed by its own AbilityName.
            // ConfirmModUpErrant lacks the Ability suffix but meets the same two-constructor and
            // static-name requirements as the rest.
            RegisterType(ConfirmModAbility.AbilityName,
                m => new ConfirmModAbility(m, ConfirmModAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new ConfirmModAbility(se, m, parent));
            RegisterType
            (ConfirmTrapAbility.AbilityName,
                m => new ConfirmTrapAbility(m, ConfirmTrapAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new ConfirmTrapAbility(se, m, parent));
            RegisterType
            (ConfirmSoreLossAbility.AbilityName,
                m => new ConfirmSoreLossAbility(m, ConfirmSoreLossAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new ConfirmSoreLossAbility(se, m, parent));
            RegisterType
            (ConfirmModUpErrant.AbilityName,
                m => new ConfirmModUpErrant(m, ConfirmModUpErrant.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new ConfirmModUpErrant(se, m, parent));
            RegisterType
            (ConfirmMod9Ability.AbilityName,
                m => new ConfirmMod9Ability(m, ConfirmMod9Ability.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new ConfirmMod9Ability(se, m, parent));
            RegisterType
            (ConfirmHelpEdgeAbility.AbilityName,
                m => new ConfirmHelpEdgeAbility(m, ConfirmHelpEdgeAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new ConfirmHelpEdgeAbility(se, m, parent));
            RegisterType
            (AprroveTheFireAbility.AbilityName,
                m => new AprroveTheFireAbility(m, AprroveTheFireAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AprroveTheFireAbility(se, m, parent));
            RegisterType
            (ConfirmEliseAbility.AbilityName,
                m => new ConfirmEliseAbility(m, ConfirmEliseAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new ConfirmEliseAbility(se, m, parent));
            RegisterType
            (ApproveCriplesAbility.AbilityName,
                m => new ApproveCriplesAbility(m, ApproveCriplesAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new ApproveCriplesAbility(se, m, parent));

            // Like every other PickFor registration in this method, this block passes nothing
            // specific to the ability when it registers. Everything that makes
            // PickForPyromancerAbility behave differently lives in that class and in the m, se and
            // parent values supplied when a lambda is invoked.
            RegisterType
                (PickForPyromancerAbility.AbilityName,
                    m => new PickForPyromancerAbility(m, PickForPyromancerAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new PickForPyromancerAbility(se, m, parent));
            RegisterType
                (PickForMessengerAbility.AbilityName,
                    m => new PickForMessengerAbility(m, PickForMessengerAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new PickForMessengerAbility(se, m, parent));
            RegisterType
                (MarkWaitTheNewHeadAbility.AbilityName,
                    m => new MarkWaitTheNewHeadAbility(m, MarkWaitTheNewHeadAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new MarkWaitTheNewHeadAbility(se, m, parent));
            RegisterType
                (MarkWaitTheNewHeadAbility.AbilityName,
                    m => new MarkWaitTheNewHeadAbility(m, MarkWaitTheNewHeadAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new MarkWaitTheNewHeadAbility(se, m, parent));
            // FlipWhiteOrbAbility and FlipRedOrbAbility, in the next block, are separate classes
            // with separate registrations. The general FlipOrbAbility registered further down is a
            // third class. Each block must reference only its own class in the key and in both
            // constructors.
            RegisterType
                (FlipWhiteOrbAbility.AbilityName,
                    m => new FlipWhiteOrbAbility(m, FlipWhiteOrbAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new FlipWhiteOrbAbility(se, m, parent));
            RegisterType
                (FlipRedOrbAbility.AbilityName,
                    m => new FlipRedOrbAbility(m, FlipRedOrbAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new FlipRedOrbAbility(se, m, parent));
            // The one-argument lambda gives the instance the default PlayerEntity value, so a
            // PickErrantCardAbility built from m alone starts without any player supplied by the
            // caller. Only the three-argument path passes a parent through.
            RegisterType
                (PickErrantCardAbility.AbilityName,
                    m => new PickErrantCardAbility(m, PickErrantCardAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new PickErrantCardAbility(se, m, parent));
            RegisterType
                (PickForGallantryAbility.AbilityName,
                    m => new PickForGallantryAbility(m, PickForGallantryAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new PickForGallantryAbility(se, m, parent));
            RegisterType
                (PickForApprehendAbility.AbilityName,
                    m => new PickForApprehendAbility(m, PickForApprehendAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new PickForApprehendAbility(se, m, parent));
            RegisterType(
                PickForBalonAbility.AbilityName,
                m => new PickForBalonAbility(m, PickForBalonAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new PickForBalonAbility(se, m, parent));
            // CombatAbility follows the standard shape with no extra arguments. Because both
            // lambdas expose the same constructor overloads as every other ability, changing
            // either overload's parameter list on the class would break this block at compile time
            // and not only at runtime.
            RegisterType
                (CombatAbility.AbilityName,
                    m => new CombatAbility(m, CombatAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new CombatAbility(se, m, parent));
            RegisterType
                (FlipOrbAbility.AbilityName,
                    m => new FlipOrbAbility(m, FlipOrbAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new FlipOrbAbility(se, m, parent));
            // AcceptSerRiversAbility and the Add registrations right after it are each keyed by
            // their own class's AbilityName. Each lambda returns a fresh instance of its class,
            // with nothing shared between neighbouring registrations.
            RegisterType(AcceptSerRiversAbility.AbilityName,
                m => new AcceptSerRiversAbility(m, AcceptSerRiversAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AcceptSerRiversAbility(se, m, parent));
            RegisterType(AddSellinAbility.AbilityName,
                m => new AddSellinAbility(m, AddSellinAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AddSellinAbility(se, m, parent));
            // AddSellinAgainAbility is its own class, registered separately from AddSellinAbility
            // in the block above. The same applies to AddSoreLossAgainAbility and
            // AddSoreLossAbility below: each pair needs two independent blocks, because one block
            // can map a key to only one class.
            RegisterType(AddSellinAgainAbility.AbilityName,
                m => new AddSellinAgainAbility(m, AddSellinAgainAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AddSellinAgainAbility(se, m, parent));
            RegisterType(AddSoreLossAgainAbility.AbilityName,
                m => new AddSoreLossAgainAbility(m, AddSoreLossAgainAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AddSoreLossAgainAbility(se, m, parent));
            RegisterType(AddSoreLossAbility.AbilityName,
                m => new AddSoreLossAbility(m, AddSoreLossAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AddSoreLossAbility(se, m, parent));
            // ErrantBordeauxAbility sits among other Errant-named classes, and each of them is
            // registered separately. The shared word in their names has no effect on how they are
            // keyed or built here.
            RegisterType(ErrantBordeauxAbility.AbilityName,
                m => new ErrantBordeauxAbility(m, ErrantBordeauxAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new ErrantBordeauxAbility(se, m, parent));
            RegisterType(LastTabnumberAbility.AbilityName,
                m => new LastTabnumberAbility(m, LastTabnumberAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new LastTabnumberAbility(se, m, parent));
            RegisterType(NinePennySinAbility.AbilityName,
                m => new NinePennySinAbility(m, NinePennySinAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new NinePennySinAbility(se, m, parent));
            // The key here comes from AutomTargetAbility.AbilityName, which is separate from
            // RandomTarget and PickTargetAbility registered near the top. Each of the three maps
            // to its own constructor.
            RegisterType(AutomTargetAbility.AbilityName,
                m => new AutomTargetAbility(m, AutomTargetAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AutomTargetAbility(se, m, parent));
            RegisterType(BagAGhostAbility.AbilityName,
                m => new BagAGhostAbility(m, BagAGhostAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new BagAGhostAbility(se, m, parent));
            RegisterType(MarkofArdenAbility.AbilityName,
                m => new MarkofArdenAbility(m, MarkofArdenAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new MarkofArdenAbility(se, m, parent));
            // PipeDreamAbility's first lambda supplies the default PlayerEntity value, and its
            // second forwards parent as given. The pattern is the same as for every ability
            // registered in this method.
            RegisterType
                (PipeDreamAbility.AbilityName,
                    m => new PipeDreamAbility(m, PipeDreamAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new PipeDreamAbility(se, m, parent));
            RegisterType
                (RoosBoltonAbility.AbilityName,
                    m => new RoosBoltonAbility(m, RoosBoltonAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new RoosBoltonAbility(se, m, parent));
            RegisterType
                (ErrantLeaderAbility.AbilityName,
                    m => new ErrantLeaderAbility(m, ErrantLeaderAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new ErrantLeaderAbility(se, m, parent));
            RegisterType
                (ErrantArcherAbility.AbilityName,
                    m => new ErrantArcherAbility(m, ErrantArcherAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new ErrantArcherAbility(se, m, parent));
            RegisterType(ErrantMercenaryAbility.AbilityName,
                m => new ErrantMercenaryAbility(m, ErrantMercenaryAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new ErrantMercenaryAbility(se, m, parent));
            RegisterType
                (EmmaCrispyAbility.AbilityName,
                    m => new EmmaCrispyAbility(m, EmmaCrispyAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new EmmaCrispyAbility(se, m, parent));
            RegisterType
                (ConfirmBallonAbility.AbilityName,
                    m => new ConfirmBallonAbility(m, ConfirmBallonAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new ConfirmBallonAbility(se, m, parent));
            // UnionWithGunpowderPotAbility and ApproveGunpowderPotAbility, registered further
            // down, are distinct classes with their own keys. The extra line break inside the
            // first lambda is layout only and does not change the three constructor arguments.
            RegisterType
                (UnionWithGunpowderPotAbility.AbilityName,
                    m => new UnionWithGunpowderPotAbility(m, UnionWithGunpowderPotAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new UnionWithGunpowderPotAbility(se, m, parent));
            RegisterType
                (AcceptErrantBattlmasterAbility.AbilityName,
                    m => new AcceptErrantBattlmasterAbility(m, AcceptErrantBattlmasterAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new AcceptErrantBattlmasterAbility(se, m, parent));
            RegisterType
                (PipeDreamAbility.AbilityName,
                    m => new PipeDreamAbility(m, PipeDreamAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new PipeDreamAbility(se, m, parent));
            RegisterType
                (RoosBoltonAbility.AbilityName,
                    m => new RoosBoltonAbility(m, RoosBoltonAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new RoosBoltonAbility(se, m, parent));
            RegisterType
                (ErrantLeaderAbility.AbilityName,
                    m => new ErrantLeaderAbility(m, ErrantLeaderAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new ErrantLeaderAbility(se, m, parent));
            RegisterType
                (ErrantArcherAbility.AbilityName,
                    m => new ErrantArcherAbility(m, ErrantArcherAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new ErrantArcherAbility(se, m, parent));

            RegisterType(ErrantMercenaryAbility.AbilityName,
                m => new ErrantMercenaryAbility(m, ErrantMercenaryAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new ErrantMercenaryAbility(se, m, parent));

            RegisterType
                (EmmaCrispyAbility.AbilityName,
                    m => new EmmaCrispyAbility(m, EmmaCrispyAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new EmmaCrispyAbility(se, m, parent));
            // AddCoustAbility and AddCoustAgainAbility in the next block are registered
            // independently. Each one's lambdas build only its own class, so the key read from one
            // class's AbilityName always resolves to that class's constructors.
            RegisterType
                (AddCoustAbility.AbilityName,
                    m => new AddCoustAbility(m, AddCoustAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new AddCoustAbility(se, m, parent));

            RegisterType
                (AddCoustAgainAbility.AbilityName,
                    m => new AddCoustAgainAbility(m, AddCoustAgainAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new AddCoustAgainAbility(se, m, parent));

            RegisterType
                (BaptizeTheBastardAbility.AbilityName,
                    m => new BaptizeTheBastardAbility(m, BaptizeTheBastardAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new BaptizeTheBastardAbility(se, m, parent));

            RegisterType
                (ApproveGunpowderPotAbility.AbilityName,
                    m => new ApproveGunpowderPotAbility(m, ApproveGunpowderPotAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new ApproveGunpowderPotAbility(se, m, parent));

            RegisterType
                (ApproveDustOnMyBootAbility.AbilityName,
                    m => new ApproveDustOnMyBootAbility(m, ApproveDustOnMyBootAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new ApproveDustOnMyBootAbility(se, m, parent));

            RegisterType
                (StandAndFightAbility.AbilityName,
                    m => new StandAndFightAbility(m, StandAndFightAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new StandAndFightAbility(se, m, parent));

            RegisterType
                (SellTrueAbility.AbilityName,
                    m => new SellTrueAbility(m, SellTrueAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new SellTrueAbility(se, m, parent));

            // PerceivedLoyal has no Ability suffix but is registered like the rest. Its static
            // AbilityName supplies the key, and it also supplies the name argument on the
            // one-argument path.
            RegisterType
                (PerceivedLoyal.AbilityName,
                    m => new PerceivedLoyal(m, PerceivedLoyal.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new PerceivedLoyal(se, m, parent));

            RegisterType
                (AllianceMountaintAbility.AbilityName,
                    m => new AllianceMountaintAbility(m, AllianceMountaintAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new AllianceMountaintAbility(se, m, parent));
            // Both lambdas for TheHouseOfBlackAnddWhiteAbility simply return a new instance. No
            // argument is transformed on the way, so the values given to the factory are exactly
            // what the constructor receives.
            RegisterType
                (TheHouseOfBlackAnddWhiteAbility.AbilityName,
                    m => new TheHouseOfBlackAnddWhiteAbility(m, TheHouseOfBlackAnddWhiteAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new TheHouseOfBlackAnddWhiteAbility(se, m, parent));

            RegisterType
                (PickForWarginAbility.AbilityName,
                    m => new PickForWarginAbility(m, PickForWarginAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new PickForWarginAbility(se, m, parent));

            RegisterType
                (TourneyAbility.AbilityName,
                    m => new TourneyAbility(m, TourneyAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new TourneyAbility(se, m, parent));

            RegisterType
                (BargainAbility.AbilityName,
                    m => new BargainAbility(m, BargainAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new BargainAbility(se, m, parent));

            RegisterType
                (SoaAbility.AbilityName,
                    m => new SoaAbility(m, SoaAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new SoaAbility(se, m, parent));

            RegisterType
                (UnionAoffireAbility.AbilityName,
                    m => new UnionAoffireAbility(m, UnionAoffireAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new UnionAoffireAbility(se, m, parent));

            // PickForT5SelectAbility is keyed and built the same way as the other PickFor classes.
            // The characters in its name do not affect registration, which uses only the static
            // AbilityName and the two constructors.
            RegisterType
                (PickForT5SelectAbility.AbilityName,
                    m => new PickForT5SelectAbility(m, PickForT5SelectAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new PickForT5SelectAbility(se, m, parent));
            RegisterType
                (AddRousingSpeachAbility.AbilityName,
                    m => new AddRousingSpeachAbility(m, AddRousingSpeachAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new AddRousingSpeachAbility(se, m, parent));
            RegisterType
                (RjosOpalyAbility.AbilityName,
                    m => new RjosOpalyAbility(m, RjosOpalyAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new RjosOpalyAbility(se, m, parent));

            RegisterType
                (PickForLoraLanniAbility.AbilityName,
                    m => new PickForLoraLanniAbility(m, PickForLoraLanniAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new PickForLoraLanniAbility(se, m, parent));
            RegisterType
            (SpellThornAbility.AbilityName,
                m => new SpellThornAbility(m, SpellThornAbility.AbilityName,
                    default(PlayerEntity)),
                (se, m, parent) => new SpellThornAbility(se, m, parent));

            RegisterType
            (BorosBlountAbility.AbilityName,
                m => new BorosBlountAbility(m, BorosBlountAbility.AbilityName,
                    default(PlayerEntity)),
                (se, m, parent) => new BorosBlountAbility(se, m, parent));


            // ShadowVoteAbility's registration is independent of CerseiLanniasterAbility and the
            // other blocks around it. No value passes between neighbouring calls.
            RegisterType
                (ShadowVoteAbility.AbilityName,
                    m => new ShadowVoteAbility(m, ShadowVoteAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new ShadowVoteAbility(se, m, parent));


            RegisterType
                (CerseiLanniasterAbility.AbilityName,
                    m => new CerseiLanniasterAbility(m, CerseiLanniasterAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new CerseiLanniasterAbility(se, m, parent));

            RegisterType
                (TargetOfAlraxAbility.AbilityName,
                    m => new TargetOfAlraxAbility(m, TargetOfAlraxAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new TargetOfAlraxAbility(se, m, parent));

            RegisterType(GoodBreadAbility.AbilityName,
                m => new GoodBreadAbility(m, GoodBreadAbility.AbilityName,
                    default(PlayerEntity)),
                (se, m, parent) => new GoodBreadAbility(se, m, parent));

            RegisterType(SalladAbility.AbilityName,
                m => new SalladAbility(m, SalladAbility.AbilityName,
                    default(PlayerEntity)),
                (se, m, parent) => new SalladAbility(se, m, parent));

            RegisterType(ChampagneAbility.AbilityName,
                m => new ChampagneAbility(m, ChampagneAbility.AbilityName,
                    default(PlayerEntity)),
                (se, m, parent) => new ChampagneAbility(se, m, parent));

            RegisterType(WillyLandsAbility.AbilityName,
                m => new WillyLandsAbility(m, WillyLandsAbility.AbilityName,
                    default(PlayerEntity)),
                (se, m, parent) => new WillyLandsAbility(se, m, parent));

            RegisterType(ALittleGoldAbility.AbilityName,
                m => new ALittleGoldAbility(m, ALittleGoldAbility.AbilityName,
                    default(PlayerEntity)),
                (se, m, parent) => new ALittleGoldAbility(se, m, parent));

            RegisterType(NecessityBrigAbility.AbilityName,
                m => new NecessityBrigAbility(m, NecessityBrigAbility.AbilityName,
                    default(PlayerEntity)),
                (se, m, parent) => new NecessityBrigAbility(se, m, parent));

            RegisterType(FinoSmoothAbility.AbilityName,
                m => new FinoSmoothAbility(m, FinoSmoothAbility.AbilityName,
                    default(PlayerEntity)),
                (se, m, parent) => new FinoSmoothAbility(se, m, parent));

            RegisterType(PlumpAbility.AbilityName,
                m => new PlumpAbility(m, PlumpAbility.AbilityName,
                    default(PlayerEntity)),
                (se, m, parent) => new PlumpAbility(se, m, parent));

            // PhoenixAbility here and PhoenixFuryAbility further down are separate classes with
            // separate registrations. Each is keyed by its own AbilityName, and each of its blocks
            // builds only its own type.
            RegisterType(PhoenixAbility.AbilityName,
                m => new PhoenixAbility(m, PhoenixAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new PhoenixAbility(se, m, parent));

            RegisterType(FailureLowerexeAbility.AbilityName,
                m => new FailureLowerexeAbility(m, FailureLowerexeAbility.AbilityName,
                    default(PlayerEntity)),
                (se, m, parent) => new FailureLowerexeAbility(se, m, parent));

            RegisterType(HowlingBridgesAbility.AbilityName,
                m => new HowlingBridgesAbility(m, HowlingBridgesAbility.AbilityName,
                    default(PlayerEntity)),
                (se, m, parent) => new HowlingBridgesAbility(se, m, parent));

            RegisterType(HeartBreakerAbility.AbilityName,
                m => new HeartBreakerAbility(m, HeartBreakerAbility.AbilityName,
                    default(PlayerEntity)),
                (se, m, parent) => new HeartBreakerAbility(se, m, parent));

            RegisterType(HarmlessGrilAbility.AbilityName,
                m => new HarmlessGrilAbility(m, HarmlessGrilAbility.AbilityName,
                    default(PlayerEntity)),
                (se, m, parent) => new HarmlessGrilAbility(se, m, parent));

            RegisterType(VesterAbility.AbilityName,
                m => new VesterAbility(m, VesterAbility.AbilityName,
                    default(PlayerEntity)),
                (se, m, parent) => new VesterAbility(se, m, parent));

            RegisterType(StormsFlaggerAbility.AbilityName,
                m => new StormsFlaggerAbility(m, StormsFlaggerAbility.AbilityName,
                    default(PlayerEntity)),
                (se, m, parent) => new StormsFlaggerAbility(se, m, parent));

            // As in every block, the key is the first argument, so the value read from
            // LuckyAndTheWilyAbility.AbilityName at registration time is the one any later lookup
            // has to match.
            RegisterType
                (LuckyAndTheWilyAbility.AbilityName,
                    m => new LuckyAndTheWilyAbility(m, LuckyAndTheWilyAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new LuckyAndTheWilyAbility(se, m, parent));

            RegisterType
                (HomeHereAbility.AbilityName,
                    m => new HomeHereAbility(m, HomeHereAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new HomeHereAbility(se, m, parent));

            RegisterType
                (GirlAbility.AbilityName,
                    m => new GirlAbility(m, GirlAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new GirlAbility(se, m, parent));

            RegisterType
                (ElwoodAbility.AbilityName,
                    m => new ElwoodAbility(m, ElwoodAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new ElwoodAbility(se, m, parent));

            RegisterType
                (ThoroughScoutAbility.AbilityName,
                    m => new ThoroughScoutAbility(m, ThoroughScoutAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new ThoroughScoutAbility(se, m, parent));

            // PackIAbility, PackIIAbility and PackIIIAbility are three classes registered in three
            // separate blocks. Each block must keep its own class in all four positions for its
            // key to build the matching type.
            RegisterType
                (PackIAbility.AbilityName,
                    m => new PackIAbility(m, PackIAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new PackIAbility(se, m, parent));

            RegisterType
                (PackIIAbility.AbilityName,
                    m => new PackIIAbility(m, PackIIAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new PackIIAbility(se, m, parent));

            RegisterType
                (PackIIIAbility.AbilityName,
                    m => new PackIIIAbility(m, PackIIIAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new PackIIIAbility(se, m, parent));

            RegisterType
                (TapestryAbility.AbilityName,
                    m => new TapestryAbility(m, TapestryAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new TapestryAbility(se, m, parent));

            RegisterType
                (CrownOfStormsAbility.AbilityName,
                    m => new CrownOfStormsAbility(m, CrownOfStormsAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new CrownOfStormsAbility(se, m, parent));


            RegisterType
                (JadakasAbility.AbilityName,
                    m => new JadakasAbility(m, JadakasAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new JadakasAbility(se, m, parent));

            RegisterType
                (RosbyWoodAbility.AbilityName,
                    m => new RosbyWoodAbility(m, RosbyWoodAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new RosbyWoodAbility(se, m, parent));
            // PhoenixFuryAbility uses the standard one-argument and three-argument constructors.
            // Instances from the first lambda start with the default PlayerEntity value, and
            // instances from the second start with whatever parent the caller passes.
            RegisterType(PhoenixFuryAbility.AbilityName,
                m => new PhoenixFuryAbility(m, PhoenixFuryAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new PhoenixFuryAbility(se, m, parent));
            // IcedTeaAbility and IceTeaAbility, in the next block, are two different classes. Each
            // block reads its own class's AbilityName and constructs only that class, so the two
            // registrations are not interchangeable.
            RegisterType(IcedTeaAbility.AbilityName,
                m => new IcedTeaAbility(m, IcedTeaAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new IcedTeaAbility(se, m, parent));
            RegisterType(IceTeaAbility.AbilityName,
                m => new IceTeaAbility(m, IceTeaAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new IceTeaAbility(se, m, parent));
            RegisterType(BruceBarristanbastardAbility.AbilityName,
                m => new BruceBarristanbastardAbility(m, BruceBarristanbastardAbility.AbilityName,
                    default(PlayerEntity)),
                (se, m, parent) => new BruceBarristanbastardAbility(se, m, parent));
            // TourneiesAbility is a separate class from TourneyAbility, which is registered
            // earlier. Each has its own static name and its own pair of constructors, and neither
            // block refers to the other class.
            RegisterType(TourneiesAbility.AbilityName,
                m => new TourneiesAbility(m, TourneiesAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new TourneiesAbility(se, m, parent));
            RegisterType(RebirthAbility.AbilityName,
                m => new RebirthAbility(m, RebirthAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new RebirthAbility(se, m, parent));
            RegisterType(RebirthOfTheRespectAbility.AbilityName,
                m => new RebirthOfTheRespectAbility(m, RebirthOfTheRespectAbility.AbilityName,
                    default(PlayerEntity)),
                (se, m, parent) => new RebirthOfTheRespectAbility(se, m, parent));
            RegisterType(OppinionAbility.AbilityName,
                m => new OppinionAbility(m, OppinionAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new OppinionAbility(se, m, parent));
            RegisterType(RallyingCryAbility.AbilityName,
                m => new RallyingCryAbility(m, RallyingCryAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new RallyingCryAbility(se, m, parent));
            RegisterType(LoyaltyAbility.AbilityName,
                m => new LoyaltyAbility(m, LoyaltyAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new LoyaltyAbility(se, m, parent));


            // PauseAbility's one-argument lambda calls a two-parameter constructor, passing only m
            // and the default PlayerEntity value. Unlike most blocks, this call hands the instance
            // no name argument. The key still comes from PauseAbility.AbilityName.
            RegisterType(PauseAbility.AbilityName,
                m => new PauseAbility(m, default(PlayerEntity)),
                (se, m, parent) => new PauseAbility(se, m, parent));
            // ClockItselfAbility sits among the pause-related registrations but uses the
            // three-parameter constructor with a name. Each block therefore has to match the
            // constructor overload its own class actually declares, not the pattern of its
            // neighbours.
            RegisterType(ClockItselfAbility.AbilityName,
                m => new ClockItselfAbility(m, ClockItselfAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new ClockItselfAbility(se, m, parent));
            // PauseContinueAbility, like PauseAbility above, is built on the one-argument path
            // from m and the default PlayerEntity value only, with no name passed. The
            // three-argument path is unchanged.
            RegisterType(PauseContinueAbility.AbilityName,
                m => new PauseContinueAbility(m, default(PlayerEntity)),
                (se, m, parent) => new PauseContinueAbility(se, m, parent));
            // PauseApprovalAbility also uses the two-parameter constructor on the first path. A
            // new block copied from a name-passing neighbour would not compile against this class
            // unless the class declared a matching three-parameter overload.
            RegisterType(PauseApprovalAbility.AbilityName,
                m => new PauseApprovalAbility(m, default(PlayerEntity)),
                (se, m, parent) => new PauseApprovalAbility(se, m, parent));
            // DiscardAbility's first lambda passes just m and the default PlayerEntity value. The
            // key used for lookup is still read from DiscardAbility.AbilityName at registration
            // time.
            RegisterType(DiscardAbility.AbilityName,
                m => new DiscardAbility(m, default(PlayerEntity)),
                (se, m, parent) => new DiscardAbility(se, m, parent));
            // RemoveOrbAbility, unlike the discard and pause classes just above, receives its
            // AbilityName as the middle constructor argument on the one-argument path, as most
            // abilities in this method do.
            RegisterType
                (RemoveOrbAbility.AbilityName,
                    m => new RemoveOrbAbility(m, RemoveOrbAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new RemoveOrbAbility(se, m, parent));
            // ChangeDescriptorAbility is another class built on the first path from m and the
            // default PlayerEntity value alone. No name argument is passed from this call.
            RegisterType
                (ChangeDescriptorAbility.AbilityName,
                    m => new ChangeDescriptorAbility(m, default(PlayerEntity)),
                    (se, m, parent) => new ChangeDescriptorAbility(se, m, parent));
            // DealWithTheDevilAbility and ConfirmDwdAbility in the next block are registered
            // separately. Each maps its own key to its own constructors, and neither lambda refers
            // to the other class.
            RegisterType(DealWithTheDevilAbility.AbilityName,
                m => new DealWithTheDevilAbility(m, DealWithTheDevilAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new DealWithTheDevilAbility(se, m, parent));
            RegisterType(ConfirmDwdAbility.AbilityName,
                m => new ConfirmDwdAbility(m, ConfirmDwdAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new ConfirmDwdAbility(se, m, parent));
            // PickOrbAbility uses the two-parameter constructor on the one-argument path, like the
            // pause and discard classes, so no name is passed from here. Its three-argument path
            // forwards se, m and parent as usual.
            RegisterType
                (PickOrbAbility.AbilityName,
                    m => new PickOrbAbility(m, default(PlayerEntity)),
                    (se, m, parent) => new PickOrbAbility(se, m, parent));
            // AddTwoChallengersAbility and AddChallengersAllAbility in the next block are separate
            // classes. Each is keyed by its own AbilityName, and both lambdas in each block build
            // only that block's class.
            RegisterType(AddTwoChallengersAbility.AbilityName,
                m => new AddTwoChallengersAbility(m, AddTwoChallengersAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AddTwoChallengersAbility(se, m, parent));
            RegisterType(AddChallengersAllAbility.AbilityName,
                m => new AddChallengersAllAbility(m, AddChallengersAllAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AddChallengersAllAbility(se, m, parent));
            RegisterType(RulingHouse7Ability.AbilityName,
                m => new RulingHouse7Ability(m, RulingHouse7Ability.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new RulingHouse7Ability(se, m, parent));
            RegisterType(ReinforcementsAbility.AbilityName,
                m => new ReinforcementsAbility(m, ReinforcementsAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new ReinforcementsAbility(se, m, parent));
            RegisterType(KingsBargainAbility.AbilityName,
                m => new KingsBargainAbility(m, KingsBargainAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new KingsBargainAbility(se, m, parent));
            RegisterType(AddGiveAMarkOrBackAbility.AbilityName,
                m => new AddGiveAMarkOrBackAbility(m, AddGiveAMarkOrBackAbility.AbilityName,
                    default(PlayerEntity)),
                (se, m, parent) => new AddGiveAMarkOrBackAbility(se, m, parent));
            RegisterType(AddGiveIfYouDontMindOneAbility.AbilityName,
                m => new AddGiveIfYouDontMindOneAbility(m, AddGiveIfYouDontMindOneAbility.AbilityName,
                    default(PlayerEntity)),
                (se, m, parent) => new AddGiveIfYouDontMindOneAbility(se, m, parent));
            RegisterType(AddGiveBackAbility.AbilityName,
                m => new AddGiveBackAbility(m, AddGiveBackAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AddGiveBackAbility(se, m, parent));
            RegisterType(ChallangeOfBelieveAbility.AbilityName,
                m => new ChallangeOfBelieveAbility(m, ChallangeOfBelieveAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new ChallangeOfBelieveAbility(se, m, parent));
            RegisterType(AddBysWithThatAbility.AbilityName,
                m => new AddBysWithThatAbility(m, AddBysWithThatAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AddBysWithThatAbility(se, m, parent));
            RegisterType(BysWithThatAbility.AbilityName,
                m => new BysWithThatAbility(m, BysWithThatAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new BysWithThatAbility(se, m, parent));
            // ThatsTheGoldCompanyAbility, GoldCompanySetUpAbility below, and NewGoldCompanyAbility
            // further down are three distinct registrations. Each is keyed by its own class, with
            // no shared state between them in this method.
            RegisterType(ThatsTheGoldCompanyAbility.AbilityName,
                m => new ThatsTheGoldCompanyAbility(m, ThatsTheGoldCompanyAbility.AbilityName,
                    default(PlayerEntity)),
                (se, m, parent) => new ThatsTheGoldCompanyAbility(se, m, parent));
            RegisterType(GoldCompanySetUpAbility.AbilityName,
                m => new GoldCompanySetUpAbility(m, GoldCompanySetUpAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new GoldCompanySetUpAbility(se, m, parent));
            RegisterType(ThatsTheOrphanageAbility.AbilityName,
                m => new ThatsTheOrphanageAbility(m, ThatsTheOrphanageAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new ThatsTheOrphanageAbility(se, m, parent));
            RegisterType(WhatElseWasTheFireForAbility.AbilityName,
                m => new WhatElseWasTheFireForAbility(m, WhatElseWasTheFireForAbility.AbilityName,
                    default(PlayerEntity)),
                (se, m, parent) => new WhatElseWasTheFireForAbility(se, m, parent));
            RegisterType(ImpsAbility.AbilityName,
                m => new ImpsAbility(m, ImpsAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new ImpsAbility(se, m, parent));
            RegisterType(SunbirdAbility.AbilityName,
                m => new SunbirdAbility(m, SunbirdAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new SunbirdAbility(se, m, parent));
            // ArtusPewterAbility follows the standard shape. The first lambda ties in no
            // caller-supplied player, and the second passes the caller's parent straight to the
            // constructor.
            RegisterType
                (ArtusPewterAbility.AbilityName,
                    m => new ArtusPewterAbility(m, ArtusPewterAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new ArtusPewterAbility(se, m, parent));
            RegisterType
                (DaemonFormerlyGatinAbility.AbilityName,
                    m => new DaemonFormerlyGatinAbility(m, DaemonFormerlyGatinAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new DaemonFormerlyGatinAbility(se, m, parent));
            RegisterType
                (CockroachAbility.AbilityName,
                    m => new CockroachAbility(m, CockroachAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new CockroachAbility(se, m, parent));
            RegisterType
                (FarTooyMuchAbility.AbilityName,
                    m => new FarTooyMuchAbility(m, FarTooyMuchAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new FarTooyMuchAbility(se, m, parent));
            RegisterType
            (TheForsakenOneAbility.AbilityName,
                m => new TheForsakenOneAbility(m, TheForsakenOneAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new TheForsakenOneAbility(se, m, parent));

            RegisterType
                (ShipOfMysteryAbility.AbilityName,
                    m => new ShipOfMysteryAbility(m, ShipOfMysteryAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new ShipOfMysteryAbility(se, m, parent));

            RegisterType
                (TheGirlFromKingsLandingAbility.AbilityName,
                    m => new TheGirlFromKingsLandingAbility(m, TheGirlFromKingsLandingAbility.AbilityName,
                        default(PlayerEntity)),
                    (se, m, parent) => new TheGirlFromKingsLandingAbility(se, m, parent));

            RegisterType
                (TheKingsMagicAbility.AbilityName,
                    m => new TheKingsMagicAbility(m, TheKingsMagicAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new TheKingsMagicAbility(se, m, parent));

            RegisterType
                (RhaenyrasMagicAbility.AbilityName,
                    m => new RhaenyrasMagicAbility(m, RhaenyrasMagicAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new RhaenyrasMagicAbility(se, m, parent));


            // WhisperingPedgeAbility is registered independently of the surrounding blocks. Its
            // key and both constructors refer to the same class, which is what ties a lookup under
            // this key to this type.
            RegisterType
                (WhisperingPedgeAbility.AbilityName,
                    m => new WhisperingPedgeAbility(m, WhisperingPedgeAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new WhisperingPedgeAbility(se, m, parent));

            RegisterType
                (NewBorderAbility.AbilityName,
                    m => new NewBorderAbility(m, NewBorderAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new NewBorderAbility(se, m, parent));

            RegisterType
                (MoboilierAbility.AbilityName,
                    m => new MoboilierAbility(m, MoboilierAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new MoboilierAbility(se, m, parent));

            RegisterType
                (BanditAbility.AbilityName,
                    m => new BanditAbility(m, BanditAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new BanditAbility(se, m, parent));

            RegisterType
                (BroodAbility.AbilityName,
                    m => new BroodAbility(m, BroodAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new BroodAbility(se, m, parent));

            RegisterType
                (BrvhaAbility.AbilityName,
                    m => new BrvhaAbility(m, BrvhaAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new BrvhaAbility(se, m, parent));

            RegisterType
                (FentonAbility.AbilityName,
                    m => new FentonAbility(m, FentonAbility.AbilityName, default(PlayerEntity)),
                    (se, m, parent) => new FentonAbility(se, m, parent));
            // Only the indentation of this and the following blocks differs. The call still passes
            // the key, then the one-argument lambda, then the three-argument lambda, in that
            // order.
            RegisterType
              (GreatPogromAbility.AbilityName,
                  m => new GreatPogromAbility(m, GreatPogromAbility.AbilityName, default(PlayerEntity)),
                  (se, m, parent) => new GreatPogromAbility(se, m, parent));
            RegisterType
              (ConderaAbility.AbilityName,
                  m => new ConderaAbility(m, ConderaAbility.AbilityName, default(PlayerEntity)),
                  (se, m, parent) => new ConderaAbility(se, m, parent));
            RegisterType
              (WallasHeadAbility.AbilityName,
                  m => new WallasHeadAbility(m, WallasHeadAbility.AbilityName, default(PlayerEntity)),
                  (se, m, parent) => new WallasHeadAbility(se, m, parent));
            RegisterType
              (RecruitingSergeantsAbility.AbilityName,
                  m => new RecruitingSergeantsAbility(m, RecruitingSergeantsAbility.AbilityName,
                      default(PlayerEntity)),
                  (se, m, parent) => new RecruitingSergeantsAbility(se, m, parent));
            RegisterType
              (BeloteAbility.AbilityName,
                  m => new BeloteAbility(m, BeloteAbility.AbilityName, default(PlayerEntity)),
                  (se, m, parent) => new BeloteAbility(se, m, parent));
            RegisterType
              (RighteousFuryAbility.AbilityName,
                  m => new RighteousFuryAbility(m, RighteousFuryAbility.AbilityName, default(PlayerEntity)),
                  (se, m, parent) => new RighteousFuryAbility(se, m, parent));
            RegisterType
              (XaroAbility.AbilityName,
                  m => new XaroAbility(m, XaroAbility.AbilityName, default(PlayerEntity)),
                  (se, m, parent) => new XaroAbility(se, m, parent));
            RegisterType
              (ThreeEyeAbility.AbilityName,
                  m => new ThreeEyeAbility(m, ThreeEyeAbility.AbilityName, default(PlayerEntity)),
                  (se, m, parent) => new ThreeEyeAbility(se, m, parent));
            RegisterType
              (ManticoreAbility.AbilityName,
                  m => new ManticoreAbility(m, ManticoreAbility.AbilityName, default(PlayerEntity)),
                  (se, m, parent) => new ManticoreAbility(se, m, parent));
            RegisterType
              (HenaroAbility.AbilityName,
                  m => new HenaroAbility(m, HenaroAbility.AbilityName, default(PlayerEntity)),
                  (se, m, parent) => new HenaroAbility(se, m, parent));
            RegisterType
              (KarloAbility.AbilityName,
                  m => new KarloAbility(m, KarloAbility.AbilityName, default(PlayerEntity)),
                  (se, m, parent) => new KarloAbility(se, m, parent));
            RegisterType
              (RivarsAbility.AbilityName,
                  m => new RivarsAbility(m, RivarsAbility.AbilityName, default(PlayerEntity)),
                  (se, m, parent) => new RivarsAbility(se, m, parent));

            // LostSonBoolAbility is an ordinary ability class registered like the others. The key
            // and the name argument on the first path both come from its static AbilityName.
            RegisterType
              (LostSonBoolAbility.AbilityName,
                  m => new LostSonBoolAbility(m, LostSonBoolAbility.AbilityName, default(PlayerEntity)),
                  (se, m, parent) => new LostSonBoolAbility(se, m, parent));
            RegisterType
              (NewTruthAbility.AbilityName,
                  m => new NewTruthAbility(m, NewTruthAbility.AbilityName, default(PlayerEntity)),
                  (se, m, parent) => new NewTruthAbility(se, m, parent));
            RegisterType
              (BellonAbility.AbilityName,
                  m => new BellonAbility(m, BellonAbility.AbilityName, default(PlayerEntity)),
                  (se, m, parent) => new BellonAbility(se, m, parent));

            RegisterType
              (StormsEndAbility.AbilityName,
                  m => new StormsEndAbility(m, StormsEndAbility.AbilityName, default(PlayerEntity)),
                  (se, m, parent) => new StormsEndAbility(se, m, parent));
            RegisterType
              (BlueBanditAbility.AbilityName,
                  m => new BlueBanditAbility(m, BlueBanditAbility.AbilityName, default(PlayerEntity)),
                  (se, m, parent) => new BlueBanditAbility(se, m, parent));
            RegisterType
              (UnjustAbility.AbilityName,
                  m => new UnjustAbility(m, UnjustAbility.AbilityName, default(PlayerEntity)),
                  (se, m, parent) => new UnjustAbility(se, m, parent));

            RegisterType
              (ImpHandsAbility.AbilityName,
                  m => new ImpHandsAbility(m, ImpHandsAbility.AbilityName, default(PlayerEntity)),
                  (se, m, parent) => new ImpHandsAbility(se, m, parent));
            // RedBanditAbility begins a run of registrations, many of them Claim classes. Each is
            // a separate class with its own key, and nothing is grouped or shared between them
            // here.
            RegisterType(RedBanditAbility.AbilityName,
                m => new RedBanditAbility(m, RedBanditAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new RedBanditAbility(se, m, parent));
            RegisterType(RhennysClaimAbility.AbilityName,
                m => new RhennysClaimAbility(m, RhennysClaimAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new RhennysClaimAbility(se, m, parent));
            RegisterType(RinsClaimAbility.AbilityName,
                m => new RinsClaimAbility(m, RinsClaimAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new RinsClaimAbility(se, m, parent));
            RegisterType(StrongFireToTheWestAbility.AbilityName,
                m => new StrongFireToTheWestAbility(m, StrongFireToTheWestAbility.AbilityName,
                    default(PlayerEntity)),
                (se, m, parent) => new StrongFireToTheWestAbility(se, m, parent));
            RegisterType(VictaricionsClaimAbility.AbilityName,
                m => new VictaricionsClaimAbility(m, VictaricionsClaimAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new VictaricionsClaimAbility(se, m, parent));
            RegisterType(ReynesClaimAbility.AbilityName,
                m => new ReynesClaimAbility(m, ReynesClaimAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new ReynesClaimAbility(se, m, parent));
            RegisterType(SelaescsClaimAbility.AbilityName,
                m => new SelaescsClaimAbility(m, SelaescsClaimAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new SelaescsClaimAbility(se, m, parent));
            RegisterType(JacaerysClaimAbility.AbilityName,
                m => new JacaerysClaimAbility(m, JacaerysClaimAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new JacaerysClaimAbility(se, m, parent));
            RegisterType(DaemonsClaimAbility.AbilityName,
                m => new DaemonsClaimAbility(m, DaemonsClaimAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new DaemonsClaimAbility(se, m, parent));
            // NewGoldCompanyAbility is registered separately from the earlier gold company
            // classes. Its lambdas construct only NewGoldCompanyAbility, so its key leads to this
            // class alone.
            RegisterType(NewGoldCompanyAbility.AbilityName,
                m => new NewGoldCompanyAbility(m, NewGoldCompanyAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new NewGoldCompanyAbility(se, m, parent));

            RegisterType(PrinceOfPiesAbility.AbilityName,
                m => new PrinceOfPiesAbility(m, PrinceOfPiesAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new PrinceOfPiesAbility(se, m, parent));
            RegisterType(FaucetinRyamanAbility.AbilityName,
                m => new FaucetinRyamanAbility(m, FaucetinRyamanAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new FaucetinRyamanAbility(se, m, parent));
            RegisterType(NewOrphanageAbility.AbilityName,
                m => new NewOrphanageAbility(m, NewOrphanageAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new NewOrphanageAbility(se, m, parent));
            RegisterType(TheSomeoneAbility.AbilityName,
                m => new TheSomeoneAbility(m, TheSomeoneAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new TheSomeoneAbility(se, m, parent));
            RegisterType(TheAllAbility.AbilityName,
                m => new TheAllAbility(m, TheAllAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new TheAllAbility(se, m, parent));
            RegisterType(DanceAbility.AbilityName,
                m => new DanceAbility(m, DanceAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new DanceAbility(se, m, parent));
            RegisterType(TheWildfireAbility.AbilityName,
                m => new TheWildfireAbility(m, TheWildfireAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new TheWildfireAbility(se, m, parent));
            // TheWildfireAddAbility is a different class from TheWildfireAbility in the block
            // above. Each block keys and builds only its own class.
            RegisterType(TheWildfireAddAbility.AbilityName,
                m => new TheWildfireAddAbility(m, TheWildfireAddAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new TheWildfireAddAbility(se, m, parent));
            RegisterType(RuinsGatherAbility.AbilityName,
                m => new RuinsGatherAbility(m, RuinsGatherAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new RuinsGatherAbility(se, m, parent));
            RegisterType(TreeOfCrowsTheAbility.AbilityName,
                m => new TreeOfCrowsTheAbility(m, TreeOfCrowsTheAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new TreeOfCrowsTheAbility(se, m, parent));
            // TreeOfCrowsPickAbility and TreeOfCrowsTheAbility, in the block above, are registered
            // independently, each with its own key and constructors.
            RegisterType(TreeOfCrowsPickAbility.AbilityName,
                m => new TreeOfCrowsPickAbility(m, TreeOfCrowsPickAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new TreeOfCrowsPickAbility(se, m, parent));
            RegisterType(WatcherInAMinuteAbility.AbilityName,
                m => new WatcherInAMinuteAbility(m, WatcherInAMinuteAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new WatcherInAMinuteAbility(se, m, parent));
            RegisterType(TheMessengerAbility.AbilityName,
                m => new TheMessengerAbility(m, TheMessengerAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new TheMessengerAbility(se, m, parent));
            RegisterType(TarthWellComeAbility.AbilityName,
                m => new TarthWellComeAbility(m, TarthWellComeAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new TarthWellComeAbility(se, m, parent));
            RegisterType(TheDragonIsDeadAbility.AbilityName,
                m => new TheDragonIsDeadAbility(m, TheDragonIsDeadAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new TheDragonIsDeadAbility(se, m, parent));
            // ErenNassoAbility is the last ability class registered. After it, the method switches
            // to the numbered category classes, which use the same call shape.
            RegisterType(ErenNassoAbility.AbilityName,
                m => new ErenNassoAbility(m, ErenNassoAbility.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new ErenNassoAbility(se, m, parent));
            //ability category types
            RegisterType(
                AbilityCategory101.AbilityName,
                m => new AbilityCategory101(m, AbilityCategory101.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory101(se, m, parent)
            );
            // Category classes go through the same RegisterType call and the same constructor
            // shapes as the abilities above, so how they are registered does not set them apart.
            // Eighty category classes are registered in sixteen groups of five, from
            // AbilityCategory101 to 105 through AbilityCategory1601 to 1605.
            RegisterType(
                AbilityCategory102.AbilityName,
                m => new AbilityCategory102(m, AbilityCategory102.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory102(se, m, parent)
            );
            RegisterType(
                AbilityCategory103.AbilityName,
                m => new AbilityCategory103(m, AbilityCategory103.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory103(se, m, parent)
            );
            RegisterType(
                AbilityCategory104.AbilityName,
                m => new AbilityCategory104(m, AbilityCategory104.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory104(se, m, parent)
            );
            RegisterType(
                AbilityCategory105.AbilityName,
                m => new AbilityCategory105(m, AbilityCategory105.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory105(se, m, parent)
            );
            RegisterType(
                AbilityCategory201.AbilityName,
                m => new AbilityCategory201(m, AbilityCategory201.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory201(se, m, parent)
            );
            RegisterType(
                AbilityCategory202.AbilityName,
                m => new AbilityCategory202(m, AbilityCategory202.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory202(se, m, parent)
            );
            RegisterType(
                AbilityCategory203.AbilityName,
                m => new AbilityCategory203(m, AbilityCategory203.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory203(se, m, parent)
            );
            RegisterType(
                AbilityCategory204.AbilityName,
                m => new AbilityCategory204(m, AbilityCategory204.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory204(se, m, parent)
            );
            RegisterType(
                AbilityCategory205.AbilityName,
                m => new AbilityCategory205(m, AbilityCategory205.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory205(se, m, parent)
            );
            // AbilityCategory301 starts the third group of five. As in every category block, both
            // lambdas name the same class, and the first passes that class's AbilityName as the
            // name argument.
            RegisterType(
                AbilityCategory301.AbilityName,
                m => new AbilityCategory301(m, AbilityCategory301.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory301(se, m, parent)
            );
            RegisterType(
                AbilityCategory302.AbilityName,
                m => new AbilityCategory302(m, AbilityCategory302.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory302(se, m, parent)
            );
            RegisterType(
                AbilityCategory303.AbilityName,
                m => new AbilityCategory303(m, AbilityCategory303.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory303(se, m, parent)
            );
            RegisterType(
                AbilityCategory304.AbilityName,
                m => new AbilityCategory304(m, AbilityCategory304.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory304(se, m, parent)
            );
            RegisterType(
                AbilityCategory305.AbilityName,
                m => new AbilityCategory305(m, AbilityCategory305.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory305(se, m, parent)
            );
            RegisterType(
                AbilityCategory401.AbilityName,
                m => new AbilityCategory401(m, AbilityCategory401.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory401(se, m, parent)
            );
            RegisterType(
                AbilityCategory402.AbilityName,
                m => new AbilityCategory402(m, AbilityCategory402.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory402(se, m, parent)
            );
            RegisterType(
                AbilityCategory403.AbilityName,
                m => new AbilityCategory403(m, AbilityCategory403.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory403(se, m, parent)
            );
            RegisterType(
                AbilityCategory404.AbilityName,
                m => new AbilityCategory404(m, AbilityCategory404.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory404(se, m, parent)
            );
            RegisterType(
                AbilityCategory405.AbilityName,
                m => new AbilityCategory405(m, AbilityCategory405.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory405(se, m, parent)
            );
            // AbilityCategory501 starts the fifth group. Each category instance built from m alone
            // gets the default PlayerEntity value, just as the abilities do.
            RegisterType(
                AbilityCategory501.AbilityName,
                m => new AbilityCategory501(m, AbilityCategory501.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory501(se, m, parent)
            );
            RegisterType(
                AbilityCategory502.AbilityName,
                m => new AbilityCategory502(m, AbilityCategory502.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory502(se, m, parent)
            );
            RegisterType(
                AbilityCategory503.AbilityName,
                m => new AbilityCategory503(m, AbilityCategory503.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory503(se, m, parent)
            );
            RegisterType(
                AbilityCategory504.AbilityName,
                m => new AbilityCategory504(m, AbilityCategory504.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory504(se, m, parent)
            );
            RegisterType(
                AbilityCategory505.AbilityName,
                m => new AbilityCategory505(m, AbilityCategory505.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory505(se, m, parent)
            );
            RegisterType(
                AbilityCategory601.AbilityName,
                m => new AbilityCategory601(m, AbilityCategory601.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory601(se, m, parent)
            );
            RegisterType(
                AbilityCategory602.AbilityName,
                m => new AbilityCategory602(m, AbilityCategory602.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory602(se, m, parent)
            );
            RegisterType(
                AbilityCategory603.AbilityName,
                m => new AbilityCategory603(m, AbilityCategory603.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory603(se, m, parent)
            );
            RegisterType(
                AbilityCategory604.AbilityName,
                m => new AbilityCategory604(m, AbilityCategory604.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory604(se, m, parent)
            );
            RegisterType(
                AbilityCategory605.AbilityName,
                m => new AbilityCategory605(m, AbilityCategory605.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory605(se, m, parent)
            );
            // AbilityCategory701 starts the seventh group. Adding a category means adding a block
            // of this exact shape with the new class in all four positions.
            RegisterType(
                AbilityCategory701.AbilityName,
                m => new AbilityCategory701(m, AbilityCategory701.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory701(se, m, parent)
            );
            RegisterType(
                AbilityCategory702.AbilityName,
                m => new AbilityCategory702(m, AbilityCategory702.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory702(se, m, parent)
            );
            RegisterType(
                AbilityCategory703.AbilityName,
                m => new AbilityCategory703(m, AbilityCategory703.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory703(se, m, parent)
            );
            RegisterType(
                AbilityCategory704.AbilityName,
                m => new AbilityCategory704(m, AbilityCategory704.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory704(se, m, parent)
            );
            RegisterType(
                AbilityCategory705.AbilityName,
                m => new AbilityCategory705(m, AbilityCategory705.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory705(se, m, parent)
            );
            RegisterType(
                AbilityCategory801.AbilityName,
                m => new AbilityCategory801(m, AbilityCategory801.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory801(se, m, parent)
            );
            RegisterType(
                AbilityCategory802.AbilityName,
                m => new AbilityCategory802(m, AbilityCategory802.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory802(se, m, parent)
            );
            RegisterType(
                AbilityCategory803.AbilityName,
                m => new AbilityCategory803(m, AbilityCategory803.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory803(se, m, parent)
            );
            RegisterType(
                AbilityCategory804.AbilityName,
                m => new AbilityCategory804(m, AbilityCategory804.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory804(se, m, parent)
            );
            RegisterType(
                AbilityCategory805.AbilityName,
                m => new AbilityCategory805(m, AbilityCategory805.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory805(se, m, parent)
            );
            RegisterType(
                AbilityCategory901.AbilityName,
                m => new AbilityCategory901(m, AbilityCategory901.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory901(se, m, parent)
            );
            RegisterType(
                AbilityCategory902.AbilityName,
                m => new AbilityCategory902(m, AbilityCategory902.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory902(se, m, parent)
            );
            RegisterType(
                AbilityCategory903.AbilityName,
                m => new AbilityCategory903(m, AbilityCategory903.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory903(se, m, parent)
            );
            RegisterType(
                AbilityCategory904.AbilityName,
                m => new AbilityCategory904(m, AbilityCategory904.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory904(se, m, parent)
            );
            RegisterType(
                AbilityCategory905.AbilityName,
                m => new AbilityCategory905(m, AbilityCategory905.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory905(se, m, parent)
            );
            // AbilityCategory1001 starts the tenth group. The numbers in the class names play no
            // part in registration, which depends only on each class's static AbilityName.
            RegisterType(
                AbilityCategory1001.AbilityName,
                m => new AbilityCategory1001(m, AbilityCategory1001.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1001(se, m, parent)
            );
            RegisterType(
                AbilityCategory1002.AbilityName,
                m => new AbilityCategory1002(m, AbilityCategory1002.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1002(se, m, parent)
            );
            RegisterType(
                AbilityCategory1003.AbilityName,
                m => new AbilityCategory1003(m, AbilityCategory1003.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1003(se, m, parent)
            );
            RegisterType(
                AbilityCategory1004.AbilityName,
                m => new AbilityCategory1004(m, AbilityCategory1004.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1004(se, m, parent)
            );
            RegisterType(
                AbilityCategory1005.AbilityName,
                m => new AbilityCategory1005(m, AbilityCategory1005.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1005(se, m, parent)
            );
            RegisterType(
                AbilityCategory1101.AbilityName,
                m => new AbilityCategory1101(m, AbilityCategory1101.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1101(se, m, parent)
            );
            RegisterType(
                AbilityCategory1102.AbilityName,
                m => new AbilityCategory1102(m, AbilityCategory1102.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1102(se, m, parent)
            );
            RegisterType(
                AbilityCategory1103.AbilityName,
                m => new AbilityCategory1103(m, AbilityCategory1103.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1103(se, m, parent)
            );
            RegisterType(
                AbilityCategory1104.AbilityName,
                m => new AbilityCategory1104(m, AbilityCategory1104.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1104(se, m, parent)
            );
            RegisterType(
                AbilityCategory1105.AbilityName,
                m => new AbilityCategory1105(m, AbilityCategory1105.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1105(se, m, parent)
            );
            RegisterType(
                AbilityCategory1201.AbilityName,
                m => new AbilityCategory1201(m, AbilityCategory1201.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1201(se, m, parent)
            );
            RegisterType(
                AbilityCategory1202.AbilityName,
                m => new AbilityCategory1202(m, AbilityCategory1202.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1202(se, m, parent)
            );
            RegisterType(
                AbilityCategory1203.AbilityName,
                m => new AbilityCategory1203(m, AbilityCategory1203.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1203(se, m, parent)
            );
            RegisterType(
                AbilityCategory1204.AbilityName,
                m => new AbilityCategory1204(m, AbilityCategory1204.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1204(se, m, parent)
            );
            RegisterType(
                AbilityCategory1205.AbilityName,
                m => new AbilityCategory1205(m, AbilityCategory1205.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1205(se, m, parent)
            );
            // AbilityCategory1301 starts the thirteenth group. Its block, like every category
            // block, is independent of the ones before and after it.
            RegisterType(
                AbilityCategory1301.AbilityName,
                m => new AbilityCategory1301(m, AbilityCategory1301.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1301(se, m, parent)
            );
            RegisterType(
                AbilityCategory1302.AbilityName,
                m => new AbilityCategory1302(m, AbilityCategory1302.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1302(se, m, parent)
            );
            RegisterType(
                AbilityCategory1303.AbilityName,
                m => new AbilityCategory1303(m, AbilityCategory1303.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1303(se, m, parent)
            );
            RegisterType(
                AbilityCategory1304.AbilityName,
                m => new AbilityCategory1304(m, AbilityCategory1304.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1304(se, m, parent)
            );
            RegisterType(
                AbilityCategory1305.AbilityName,
                m => new AbilityCategory1305(m, AbilityCategory1305.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1305(se, m, parent)
            );
            RegisterType(
                AbilityCategory1401.AbilityName,
                m => new AbilityCategory1401(m, AbilityCategory1401.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1401(se, m, parent)
            );
            RegisterType(
                AbilityCategory1402.AbilityName,
                m => new AbilityCategory1402(m, AbilityCategory1402.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1402(se, m, parent)
            );
            RegisterType(
                AbilityCategory1403.AbilityName,
                m => new AbilityCategory1403(m, AbilityCategory1403.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1403(se, m, parent)
            );
            RegisterType(
                AbilityCategory1404.AbilityName,
                m => new AbilityCategory1404(m, AbilityCategory1404.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1404(se, m, parent)
            );
            RegisterType(
                AbilityCategory1405.AbilityName,
                m => new AbilityCategory1405(m, AbilityCategory1405.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1405(se, m, parent)
            );
            // AbilityCategory1501 starts the fifteenth group. Both lambdas construct a new
            // instance each time they are invoked.
            RegisterType(
                AbilityCategory1501.AbilityName,
                m => new AbilityCategory1501(m, AbilityCategory1501.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1501(se, m, parent)
            );
            RegisterType(
                AbilityCategory1502.AbilityName,
                m => new AbilityCategory1502(m, AbilityCategory1502.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1502(se, m, parent)
            );
            RegisterType(
                AbilityCategory1503.AbilityName,
                m => new AbilityCategory1503(m, AbilityCategory1503.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1503(se, m, parent)
            );
            RegisterType(
                AbilityCategory1504.AbilityName,
                m => new AbilityCategory1504(m, AbilityCategory1504.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1504(se, m, parent)
            );
            RegisterType(
                AbilityCategory1505.AbilityName,
                m => new AbilityCategory1505(m, AbilityCategory1505.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1505(se, m, parent)
            );
            RegisterType(
                AbilityCategory1601.AbilityName,
                m => new AbilityCategory1601(m, AbilityCategory1601.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1601(se, m, parent)
            );
            RegisterType(
                AbilityCategory1602.AbilityName,
                m => new AbilityCategory1602(m, AbilityCategory1602.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1602(se, m, parent)
            );
            RegisterType(
                AbilityCategory1603.AbilityName,
                m => new AbilityCategory1603(m, AbilityCategory1603.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1603(se, m, parent)
            );
            RegisterType(
                AbilityCategory1604.AbilityName,
                m => new AbilityCategory1604(m, AbilityCategory1604.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1604(se, m, parent)
            );
            // AbilityCategory1605 is the final registration. Once this call returns, every class
            // listed in this method has handed over its key and its two lambdas.
            RegisterType(
                AbilityCategory1605.AbilityName,
                m => new AbilityCategory1605(m, AbilityCategory1605.AbilityName, default(PlayerEntity)),
                (se, m, parent) => new AbilityCategory1605(se, m, parent)
            );
        }
    }
}
