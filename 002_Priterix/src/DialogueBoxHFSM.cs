/*
 * Builds the state machine of one dialogue box: a root with six child states in parallel group 0,
 * plus the event-coded transitions between them. A line runs Closed → Opening → Atomic → Wait.
 * From Wait the box either goes back to Atomic for the same box's next line or moves on to Closing
 * → Closed. Atomic can detour through Delay and come back.
 */
using ZenraRen;

public class DialogueBoxHFSM : HFSMComponent
{
    protected override void Initialization()
    {
        var trans = transform;
        hfsm_ = new HFSM(trans);

        State root = new EmptyState();
        root.pIsLogEnabled = false;
        root.InitializeStateBasics(trans, hfsm_, -1, "ROOT");
        root.AddParallel();

        #region States
        DialogueBoxClosedState closed = new DialogueBoxClosedState();
        closed.InitializeStateBasics(trans, hfsm_, 4, "Closed");
        root.AddChild(0, closed, true);

        DialogueBoxOpeningState opening = new DialogueBoxOpeningState();
        opening.InitializeStateBasics(trans, hfsm_, 5, "Opening");
        root.AddChild(0, opening, false);

        DialogueBoxAtomicState atomic = new DialogueBoxAtomicState();
        atomic.InitializeStateBasics(trans, hfsm_, 6, "Atomic");
        root.AddChild(0, atomic, false);

        DialogueBoxClosingState closing = new DialogueBoxClosingState();
        closing.InitializeStateBasics(trans, hfsm_, 7, "Closing");
        root.AddChild(0, closing, false);

        DialogueBoxWaitState wait = new DialogueBoxWaitState();
        wait.InitializeStateBasics(trans, hfsm_, 9, "Wait");
        root.AddChild(0, wait, false);

        DialogueBoxDelayState delay = new DialogueBoxDelayState();
        delay.InitializeStateBasics(trans, hfsm_, 10, "Delay");
        root.AddChild(0, delay, false);
        #endregion

        #region Transitions
        // Event 6 comes from DialogueBoxComponent.StartAtomic carrying the atomic. Opening keeps
        // that atomic and passes it on with 7.
        closed.AddTransition(new TransitionComponent(hfsm_, closed, 6, null, opening));
        opening.AddTransition(new TransitionComponent(hfsm_, opening, 7, null, atomic));
        atomic.AddTransition(new TransitionComponent(hfsm_, atomic, 8, null, wait));

        // From Wait, 6 starts the next atomic directly, so a box that speaks consecutive lines
        // stays open. Event 9 from DialogueFinished closes it instead, and no transition on 9 is
        // registered for Closed.
        wait.AddTransition(new TransitionComponent(hfsm_, wait, 6, null, atomic));
        wait.AddTransition(new TransitionComponent(hfsm_, wait, 9, null, closing));

        closing.AddTransition(new TransitionComponent(hfsm_, closing, 10, null, closed));

        // Event 11 comes from DialogueBoxComponent.Delay with the seconds as its parameter. The 12
        // that brings the machine back is ignored by Atomic's Enter, so progress is kept.
        atomic.AddTransition(new TransitionComponent(hfsm_, atomic, 11, null, delay));

        delay.AddTransition(new TransitionComponent(hfsm_, delay, 12, null, atomic));
        #endregion

        root.SetParentParallelIndex();
        hfsm_.pRootState = root;
    }
}
