/*
 * Builds the jelly's layered state tree in code. The root has Out of Screen, In Screen and Initial
 * branches. In Screen splits into the behaviour subtree, Die and Dead, and the behaviour subtree
 * splits by sense and then by reach into hop cycles. Every state is created and parented first,
 * then each transition is wired as source, event code and target, and the root is installed last.
 * The same state classes appear in several branches as separate instances, each with its own
 * fields.
 */
using UnityEngine;
using ZenraRen;

public class JellyHFSM : HFSMComponent
{
    /// <summary>
    /// Follows a fixed plan with no branching, so every jelly gets the same tree. Changing a state
    /// means editing both its creation block and its transition lines further down.
    /// </summary>
    protected override void Initialization ()
    {
        Transform transform = this.transform;
        // The HFSM and every state receive this object's transform, which is how the states later
        // fetch the Jelly component.
        hfsm_ = new ZenraRen.HFSM(transform);

        // ROOT uses id -1 with logging off. Each parent calls AddParallel once before its children
        // are attached, and every AddChild in this method uses index 0, matching that single
        // parallel.
        ZenraRen.State fsm_infsm1_0 = new ZenraRen.EmptyState();
        fsm_infsm1_0.pIsLogEnabled = false;
        fsm_infsm1_0.InitializeStateBasics(transform, hfsm_, -1, "ROOT");
        fsm_infsm1_0.AddParallel();
        // Out of Screen has no children and no behaviour of its own. It only leaves on event 33 to
        // In Screen or on event 75 back to Initial.
        ZenraRen.State fsm_infsm1_0insm1 = new ZenraRen.EmptyState();
        fsm_infsm1_0insm1.InitializeStateBasics(transform, hfsm_, 224, "Out of Screen");
        fsm_infsm1_0.AddChild(0, fsm_infsm1_0insm1, false);
        ZenraRen.State fsm_infsm1_0insm2 = new EnemyInScreenState();
        fsm_infsm1_0insm2.InitializeStateBasics(transform, hfsm_, 225, "In Screen");
        fsm_infsm1_0insm2.AddParallel();
        ZenraRen.State fsm_infsm1_0insm2insm1 = new ZenraRen.EmptyState();
        fsm_infsm1_0insm2insm1.InitializeStateBasics(transform, hfsm_, 288, "In Screen Behavior");
        fsm_infsm1_0insm2insm1.AddParallel();
        // Out of Sense runs a four-step hop loop in random directions: Random Jump Start, Random
        // Jump, Jump End, Stand, then back to Random Jump Start.
        ZenraRen.State fsm_infsm1_0insm2insm1insm1 = new EnemyOutOfSenseState();
        fsm_infsm1_0insm2insm1insm1.InitializeStateBasics(transform, hfsm_, 448, "Out of Sense");
        fsm_infsm1_0insm2insm1insm1.AddParallel();
        ZenraRen.State fsm_infsm1_0insm2insm1insm1insm1 = new JellyRandomJumpState();
        fsm_infsm1_0insm2insm1insm1insm1.InitializeStateBasics(transform, hfsm_, 450, "Random Jump");
        fsm_infsm1_0insm2insm1insm1.AddChild(0, fsm_infsm1_0insm2insm1insm1insm1, false);
        ZenraRen.State fsm_infsm1_0insm2insm1insm1insm2 = new EnemyStandState();
        fsm_infsm1_0insm2insm1insm1insm2.InitializeStateBasics(transform, hfsm_, 451, "Stand");
        fsm_infsm1_0insm2insm1insm1.AddChild(0, fsm_infsm1_0insm2insm1insm1insm2, false);
        ZenraRen.State fsm_infsm1_0insm2insm1insm1insm3 = new JellyRandomJumpStartState();
        fsm_infsm1_0insm2insm1insm1insm3.InitializeStateBasics(transform, hfsm_, 678, "Random Jump Start");
        // Random Jump Start is the only child added here with the last argument true; every parent
        // in this tree receives exactly one child flagged this way.
        fsm_infsm1_0insm2insm1insm1.AddChild(0, fsm_infsm1_0insm2insm1insm1insm3, true);
        ZenraRen.State fsm_infsm1_0insm2insm1insm1insm4 = new JellyJumpEndState();
        fsm_infsm1_0insm2insm1insm1insm4.InitializeStateBasics(transform, hfsm_, 685, "Jump End");
        fsm_infsm1_0insm2insm1insm1.AddChild(0, fsm_infsm1_0insm2insm1insm1insm4, false);
        fsm_infsm1_0insm2insm1.AddChild(0, fsm_infsm1_0insm2insm1insm1, true);
        // In Sense splits into Out of Reach, which is flagged, and In Reach.
        ZenraRen.State fsm_infsm1_0insm2insm1insm2 = new EnemyInSenseState();
        fsm_infsm1_0insm2insm1insm2.InitializeStateBasics(transform, hfsm_, 449, "In Sense");
        fsm_infsm1_0insm2insm1insm2.AddParallel();
        // Out of Reach uses the same four-step loop shape, but with JellyJumpStart, which turns
        // toward the target, and JellyJumpState, which hops toward it by the jelly's jump
        // distance.
        ZenraRen.State fsm_infsm1_0insm2insm1insm2insm1 = new EnemyOutOfReachState();
        fsm_infsm1_0insm2insm1insm2insm1.InitializeStateBasics(transform, hfsm_, 452, "Out of Reach");
        fsm_infsm1_0insm2insm1insm2insm1.AddParallel();
        ZenraRen.State fsm_infsm1_0insm2insm1insm2insm1insm1 = new EnemyStandState();
        fsm_infsm1_0insm2insm1insm2insm1insm1.InitializeStateBasics(transform, hfsm_, 454, "Stand");
        fsm_infsm1_0insm2insm1insm2insm1.AddChild(0, fsm_infsm1_0insm2insm1insm2insm1insm1, false);
        ZenraRen.State fsm_infsm1_0insm2insm1insm2insm1insm2 = new JellyJumpState();
        fsm_infsm1_0insm2insm1insm2insm1insm2.InitializeStateBasics(transform, hfsm_, 455, "Jump to Target");
        fsm_infsm1_0insm2insm1insm2insm1.AddChild(0, fsm_infsm1_0insm2insm1insm2insm1insm2, false);
        ZenraRen.State fsm_infsm1_0insm2insm1insm2insm1insm3 = new JellyJumpStart();
        fsm_infsm1_0insm2insm1insm2insm1insm3.InitializeStateBasics(transform, hfsm_, 676, "Jump Start");
        fsm_infsm1_0insm2insm1insm2insm1.AddChild(0, fsm_infsm1_0insm2insm1insm2insm1insm3, true);
        ZenraRen.State fsm_infsm1_0insm2insm1insm2insm1insm4 = new JellyJumpEndState();
        fsm_infsm1_0insm2insm1insm2insm1insm4.InitializeStateBasics(transform, hfsm_, 686, "Jump End");
        fsm_infsm1_0insm2insm1insm2insm1.AddChild(0, fsm_infsm1_0insm2insm1insm2insm1insm4, false);
        fsm_infsm1_0insm2insm1insm2.AddChild(0, fsm_infsm1_0insm2insm1insm2insm1, true);
        // In Reach holds two sibling loops: the targeted loop inside Out of Minimum Distance,
        // which is flagged, and a four-state random-hop loop placed directly under In Reach.
        ZenraRen.State fsm_infsm1_0insm2insm1insm2insm2 = new EnemyInReachState();
        fsm_infsm1_0insm2insm1insm2insm2.InitializeStateBasics(transform, hfsm_, 453, "In Reach");
        fsm_infsm1_0insm2insm1insm2insm2.AddParallel();
        // Out of Minimum Distance keeps the jelly's melee weapon armed while active and pushes
        // event 88 once the target is within its sampled distance.
        ZenraRen.State fsm_infsm1_0insm2insm1insm2insm2insm1 = new JellyOutOfMinimumDistance();
        fsm_infsm1_0insm2insm1insm2insm2insm1.InitializeStateBasics(transform, hfsm_, 681, "Out of Minimum Distance");
        fsm_infsm1_0insm2insm1insm2insm2insm1.AddParallel();
        ZenraRen.State fsm_infsm1_0insm2insm1insm2insm2insm1insm1 = new JellyJumpStart();
        fsm_infsm1_0insm2insm1insm2insm2insm1insm1.InitializeStateBasics(transform, hfsm_, 456, "Jump Start");
        fsm_infsm1_0insm2insm1insm2insm2insm1.AddChild(0, fsm_infsm1_0insm2insm1insm2insm2insm1insm1, true);
        ZenraRen.State fsm_infsm1_0insm2insm1insm2insm2insm1insm2 = new JellyJumpState();
        fsm_infsm1_0insm2insm1insm2insm2insm1insm2.InitializeStateBasics(transform, hfsm_, 677, "Jump To Player");
        fsm_infsm1_0insm2insm1insm2insm2insm1.AddChild(0, fsm_infsm1_0insm2insm1insm2insm2insm1insm2, false);
        ZenraRen.State fsm_infsm1_0insm2insm1insm2insm2insm1insm3 = new EnemyStandState();
        fsm_infsm1_0insm2insm1insm2insm2insm1insm3.InitializeStateBasics(transform, hfsm_, 458, "Stand");
        fsm_infsm1_0insm2insm1insm2insm2insm1.AddChild(0, fsm_infsm1_0insm2insm1insm2insm2insm1insm3, false);
        ZenraRen.State fsm_infsm1_0insm2insm1insm2insm2insm1insm4 = new JellyJumpEndState();
        fsm_infsm1_0insm2insm1insm2insm2insm1insm4.InitializeStateBasics(transform, hfsm_, 687, "Jump End");
        fsm_infsm1_0insm2insm1insm2insm2insm1.AddChild(0, fsm_infsm1_0insm2insm1insm2insm2insm1insm4, false);
        fsm_infsm1_0insm2insm1insm2insm2.AddChild(0, fsm_infsm1_0insm2insm1insm2insm2insm1, true);
        // These four states are reached only through event 88 from Out of Minimum Distance. After
        // one random hop, their Stand returns to Out of Minimum Distance on event 46.
        ZenraRen.State fsm_infsm1_0insm2insm1insm2insm2insm2 = new JellyRandomJumpStartState();
        fsm_infsm1_0insm2insm1insm2insm2insm2.InitializeStateBasics(transform, hfsm_, 682, "Random Jump Start");
        fsm_infsm1_0insm2insm1insm2insm2.AddChild(0, fsm_infsm1_0insm2insm1insm2insm2insm2, false);
        ZenraRen.State fsm_infsm1_0insm2insm1insm2insm2insm3 = new JellyRandomJumpState();
        fsm_infsm1_0insm2insm1insm2insm2insm3.InitializeStateBasics(transform, hfsm_, 683, "Random Jump");
        fsm_infsm1_0insm2insm1insm2insm2.AddChild(0, fsm_infsm1_0insm2insm1insm2insm2insm3, false);
        ZenraRen.State fsm_infsm1_0insm2insm1insm2insm2insm4 = new EnemyStandState();
        fsm_infsm1_0insm2insm1insm2insm2insm4.InitializeStateBasics(transform, hfsm_, 684, "Stand");
        fsm_infsm1_0insm2insm1insm2insm2.AddChild(0, fsm_infsm1_0insm2insm1insm2insm2insm4, false);
        ZenraRen.State fsm_infsm1_0insm2insm1insm2insm2insm5 = new JellyJumpEndState();
        fsm_infsm1_0insm2insm1insm2insm2insm5.InitializeStateBasics(transform, hfsm_, 689, "Jump End");
        fsm_infsm1_0insm2insm1insm2insm2.AddChild(0, fsm_infsm1_0insm2insm1insm2insm2insm5, false);
        fsm_infsm1_0insm2insm1insm2.AddChild(0, fsm_infsm1_0insm2insm1insm2insm2, false);
        fsm_infsm1_0insm2insm1.AddChild(0, fsm_infsm1_0insm2insm1insm2, false);
        fsm_infsm1_0insm2.AddChild(0, fsm_infsm1_0insm2insm1, true);
        // Die uses JellyDieState, which may spawn two more jellies on entry; Dead follows on event
        // 11.
        ZenraRen.State fsm_infsm1_0insm2insm2 = new JellyDieState();
        fsm_infsm1_0insm2insm2.InitializeStateBasics(transform, hfsm_, 582, "Die");
        fsm_infsm1_0insm2.AddChild(0, fsm_infsm1_0insm2insm2, false);
        ZenraRen.State fsm_infsm1_0insm2insm3 = new EnemyDeadState();
        fsm_infsm1_0insm2insm3.InitializeStateBasics(transform, hfsm_, 658, "Dead");
        fsm_infsm1_0insm2.AddChild(0, fsm_infsm1_0insm2insm3, false);
        fsm_infsm1_0.AddChild(0, fsm_infsm1_0insm2, false);
        // Initial is ROOT's flagged child and an EmptyState, so the tree starts with no enemy
        // behaviour until its transition fires.
        ZenraRen.State fsm_infsm1_0insm3 = new ZenraRen.EmptyState();
        fsm_infsm1_0insm3.InitializeStateBasics(transform, hfsm_, 1081, "Initial");
        fsm_infsm1_0.AddChild(0, fsm_infsm1_0insm3, true);
        // Out of Screen reaches In Screen on event 33. Event 75 from either of them returns to
        // Initial, which moves on to Out of Screen again.
        fsm_infsm1_0insm1.AddTransition(new TransitionComponent(hfsm_, fsm_infsm1_0insm1, 33, null, fsm_infsm1_0insm2));
        // Sense and reach switch in pairs: events 35 and 36 flip Out of Sense and In Sense, and
        // events 39 and 87 flip Out of Reach and In Reach.
        fsm_infsm1_0insm2insm1insm1.AddTransition(new TransitionComponent(hfsm_, fsm_infsm1_0insm2insm1insm1, 35, null, fsm_infsm1_0insm2insm1insm2));
        fsm_infsm1_0insm2insm1insm2.AddTransition(new TransitionComponent(hfsm_, fsm_infsm1_0insm2insm1insm2, 36, null, fsm_infsm1_0insm2insm1insm1));
        fsm_infsm1_0insm2insm1insm2insm1.AddTransition(new TransitionComponent(hfsm_, fsm_infsm1_0insm2insm1insm2insm1, 39, null, fsm_infsm1_0insm2insm1insm2insm2));
        fsm_infsm1_0insm2insm1insm2insm2.AddTransition(new TransitionComponent(hfsm_, fsm_infsm1_0insm2insm1insm2insm2, 87, null, fsm_infsm1_0insm2insm1insm2insm1));
        // In every hop loop, start and jump-end states leave on event 11 and jump and stand states
        // leave on event 46. This line closes the In Reach loop from Stand back to Jump Start.
        fsm_infsm1_0insm2insm1insm2insm2insm1insm3.AddTransition(new TransitionComponent(hfsm_, fsm_infsm1_0insm2insm1insm2insm2insm1insm3, 46, null, fsm_infsm1_0insm2insm1insm2insm2insm1insm1));
        // The Die transition is attached to In Screen Behavior itself rather than to any leaf
        // state.
        fsm_infsm1_0insm2insm1.AddTransition(new TransitionComponent(hfsm_, fsm_infsm1_0insm2insm1, 17, null, fsm_infsm1_0insm2insm2));
        fsm_infsm1_0insm2insm2.AddTransition(new TransitionComponent(hfsm_, fsm_infsm1_0insm2insm2, 11, null, fsm_infsm1_0insm2insm3));
        fsm_infsm1_0insm2insm1insm2insm1insm3.AddTransition(new TransitionComponent(hfsm_, fsm_infsm1_0insm2insm1insm2insm1insm3, 11, null, fsm_infsm1_0insm2insm1insm2insm1insm2));
        fsm_infsm1_0insm2insm1insm2insm1insm1.AddTransition(new TransitionComponent(hfsm_, fsm_infsm1_0insm2insm1insm2insm1insm1, 46, null, fsm_infsm1_0insm2insm1insm2insm1insm3));
        fsm_infsm1_0insm2insm1insm2insm2insm1insm1.AddTransition(new TransitionComponent(hfsm_, fsm_infsm1_0insm2insm1insm2insm2insm1insm1, 11, null, fsm_infsm1_0insm2insm1insm2insm2insm1insm2));
        fsm_infsm1_0insm2insm1insm1insm3.AddTransition(new TransitionComponent(hfsm_, fsm_infsm1_0insm2insm1insm1insm3, 11, null, fsm_infsm1_0insm2insm1insm1insm1));
        fsm_infsm1_0insm2insm1insm1insm2.AddTransition(new TransitionComponent(hfsm_, fsm_infsm1_0insm2insm1insm1insm2, 46, null, fsm_infsm1_0insm2insm1insm1insm3));
        // The 88 transition hangs on the whole Out of Minimum Distance subtree and targets its
        // random-hop sibling. JellyOutOfMinimumDistance is the state that pushes this code.
        fsm_infsm1_0insm2insm1insm2insm2insm1.AddTransition(new TransitionComponent(hfsm_, fsm_infsm1_0insm2insm1insm2insm2insm1, 88, null, fsm_infsm1_0insm2insm1insm2insm2insm2));
        fsm_infsm1_0insm2insm1insm2insm2insm2.AddTransition(new TransitionComponent(hfsm_, fsm_infsm1_0insm2insm1insm2insm2insm2, 11, null, fsm_infsm1_0insm2insm1insm2insm2insm3));
        // Ends the random detour: Stand 684 leads back to Out of Minimum Distance, not to Random
        // Jump Start, so each detour makes exactly one random hop.
        fsm_infsm1_0insm2insm1insm2insm2insm4.AddTransition(new TransitionComponent(hfsm_, fsm_infsm1_0insm2insm1insm2insm2insm4, 46, null, fsm_infsm1_0insm2insm1insm2insm2insm1));
        fsm_infsm1_0insm2insm1insm1insm1.AddTransition(new TransitionComponent(hfsm_, fsm_infsm1_0insm2insm1insm1insm1, 46, null, fsm_infsm1_0insm2insm1insm1insm4));
        fsm_infsm1_0insm2insm1insm1insm4.AddTransition(new TransitionComponent(hfsm_, fsm_infsm1_0insm2insm1insm1insm4, 11, null, fsm_infsm1_0insm2insm1insm1insm2));
        fsm_infsm1_0insm2insm1insm2insm1insm2.AddTransition(new TransitionComponent(hfsm_, fsm_infsm1_0insm2insm1insm2insm1insm2, 46, null, fsm_infsm1_0insm2insm1insm2insm1insm4));
        fsm_infsm1_0insm2insm1insm2insm1insm4.AddTransition(new TransitionComponent(hfsm_, fsm_infsm1_0insm2insm1insm2insm1insm4, 11, null, fsm_infsm1_0insm2insm1insm2insm1insm1));
        fsm_infsm1_0insm2insm1insm2insm2insm1insm2.AddTransition(new TransitionComponent(hfsm_, fsm_infsm1_0insm2insm1insm2insm2insm1insm2, 46, null, fsm_infsm1_0insm2insm1insm2insm2insm1insm4));
        fsm_infsm1_0insm2insm1insm2insm2insm1insm4.AddTransition(new TransitionComponent(hfsm_, fsm_infsm1_0insm2insm1insm2insm2insm1insm4, 11, null, fsm_infsm1_0insm2insm1insm2insm2insm1insm3));
        fsm_infsm1_0insm2insm1insm2insm2insm3.AddTransition(new TransitionComponent(hfsm_, fsm_infsm1_0insm2insm1insm2insm2insm3, 46, null, fsm_infsm1_0insm2insm1insm2insm2insm5));
        fsm_infsm1_0insm2insm1insm2insm2insm5.AddTransition(new TransitionComponent(hfsm_, fsm_infsm1_0insm2insm1insm2insm2insm5, 11, null, fsm_infsm1_0insm2insm1insm2insm2insm4));
        // Initial leaves on event -1, the same value used as ROOT's id.
        fsm_infsm1_0insm3.AddTransition(new TransitionComponent(hfsm_, fsm_infsm1_0insm3, -1, null, fsm_infsm1_0insm1));
        fsm_infsm1_0insm1.AddTransition(new TransitionComponent(hfsm_, fsm_infsm1_0insm1, 75, null, fsm_infsm1_0insm3));
        fsm_infsm1_0insm2.AddTransition(new TransitionComponent(hfsm_, fsm_infsm1_0insm2, 75, null, fsm_infsm1_0insm3));
        // The root's parallel index is set and the root installed only after the whole tree and
        // all its transitions exist.
        fsm_infsm1_0.SetParentParallelIndex(null, 0);
        hfsm_.pRootState = fsm_infsm1_0;
    }
}
