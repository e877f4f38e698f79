/// <summary>
/// Builds the charger enemy's hierarchical state machine once at initialization and installs it as
/// the root. The root holds Initial, Wait Out of Screen and Main. Main holds Behavior, Die and
/// Dead. Behavior splits into Out of Sense (Stand, Random Move) and In Sense (Move To Player,
/// Attack Start, Attack). The transitions registered afterward drive a loop of moving to the
/// player, winding up, attacking and moving again. Sense, screen-visibility and death events switch
/// between the larger branches.
/// </summary>
public class ChargerHFSM : ZenraRen.HFSMComponent
{
    protected override void Initialization()
    {
        var attacher = base.transform;

        // HFSM.
        this.hfsm_ = new ZenraRen.HFSM(attacher);

        // All.
        var all = new ZenraRen.EmptyState();
        // The root alone gets id -1 rather than a Priterix_State value.
        all.InitializeStateBasics(attacher, this.hfsm_, -1,                                   "ROOT");
        // Every parent in this tree calls AddParallel once before adding children, and every
        // AddChild call then passes index 0.
        all.AddParallel();

        // Wait out of screen.
        var wait_out_of_screen = new ZenraRen.EmptyState();
        // Wait Out of Screen has no children, and Common_Enter_Screen moves it to Main.
        wait_out_of_screen.InitializeStateBasics(attacher, this.hfsm_, Priterix_State.Enemy_Common_Wait_Out_of_Screen,      "Wait Out of Screen");
        all.AddChild(0, wait_out_of_screen);

        // Main.
        var main = new EnemyInScreenState();
        main.InitializeStateBasics(attacher, this.hfsm_, Priterix_State.Enemy_Common_Main,                                   "Main");
        main.AddParallel();
        all.AddChild(0, main);

        // Behavior.
        var behavior = new ZenraRen.EmptyState();
        behavior.InitializeStateBasics(attacher, this.hfsm_, Priterix_State.Common_Behavior,                                 "Behavior");
        behavior.AddParallel();
        // The third AddChild argument is true for exactly one child of each parent: Behavior here,
        // and Out of Sense, Random Move, Move To Player and Initial elsewhere. Every other child
        // is added with false or without it.
        main.AddChild(0, behavior, true);

        // Out of sense.
        var out_of_sense = new EnemyOutOfSenseState();
        out_of_sense.InitializeStateBasics(attacher, this.hfsm_, Priterix_State.Enemy_Common_Out_of_Sense,                   "Out of Sense");
        out_of_sense.AddParallel();
        behavior.AddChild(0, out_of_sense, true);

        var stand = new EnemyStandState();
        stand.InitializeStateBasics(attacher, this.hfsm_, Priterix_State.Enemy_Common_Stand,                                 "Stand");
        out_of_sense.AddChild(0, stand, false);

        var random_move = new EnemyRandomMoveState();
        random_move.InitializeStateBasics(attacher, this.hfsm_, Priterix_State.Enemy_Common_RandomMove,                      "Random Move");
        out_of_sense.AddChild(0, random_move, true);

        // In sense.
        var in_sense = new EnemyInSenseState();
        in_sense.InitializeStateBasics(attacher, this.hfsm_, Priterix_State.Enemy_Common_In_Sense,                           "In Sense");
        in_sense.AddParallel();
        behavior.AddChild(0, in_sense, false);

        var attack_start = new ChargerAttackStartState();
        attack_start.InitializeStateBasics(attacher, this.hfsm_, Priterix_State.Enemy_Charger_Attack_Start,                  "Attack Start");
        in_sense.AddChild(0, attack_start, false);

        var move_to_player = new EnemyMoveToPlayerState();
        move_to_player.InitializeStateBasics(attacher, this.hfsm_, Priterix_State.Enemy_Common_Move_To_Player,               "Move To Player");
        in_sense.AddChild(0, move_to_player, true);

        var attack = new ChargerAttackState();
        attack.InitializeStateBasics(attacher, this.hfsm_, Priterix_State.Enemy_Charger_Attack,                              "Attack");
        in_sense.AddChild(0, attack, false);

        // Die.
        var die = new EnemyDieState();
        die.InitializeStateBasics(attacher, this.hfsm_, Priterix_State.Enemy_Common_Die,                                     "Die");
        // Die and Dead sit under Main beside Behavior, not inside it.
        main.AddChild(0, die);

        // Dead.
        var dead = new EnemyDeadState();
        dead.InitializeStateBasics(attacher, this.hfsm_, Priterix_State.Enemy_Common_Dead,                                   "Dead");
        main.AddChild(0, dead);

        // Initial.
        var initial = new ZenraRen.EmptyState();
        initial.InitializeStateBasics(attacher, this.hfsm_, Priterix_State.Enemy_Common_Initial,                             "Initial");
        all.AddChild(0, initial, true);

        // transition.
        // stand
        stand.AddTransition(new ZenraRen.TransitionComponent(this.hfsm_, stand, Priterix_Event.Enemy_Common_Random_Move, null, random_move));
        // Stand and Random Move alternate on the random-move start and end events.
        random_move.AddTransition(new ZenraRen.TransitionComponent(this.hfsm_, random_move, Priterix_Event.Enemy_Common_Random_Move_End, null, stand));

        // out_of_sense
        out_of_sense.AddTransition(new ZenraRen.TransitionComponent(this.hfsm_, out_of_sense, Priterix_Event.Common_Enter_Sense, null, in_sense));
        // The enter-sense and leave-sense events swap between the two Behavior branches in both
        // directions.
        in_sense.AddTransition(new ZenraRen.TransitionComponent(this.hfsm_, in_sense, Priterix_Event.Common_Leave_Sense, null, out_of_sense));

        // wait_out_of_screen.
        wait_out_of_screen.AddTransition(new ZenraRen.TransitionComponent(this.hfsm_, wait_out_of_screen,    Priterix_Event.Common_Enter_Screen, null, main));

        // behavior
        behavior.AddTransition(new ZenraRen.TransitionComponent(this.hfsm_, behavior, Priterix_Event.Enemy_Common_Die,                    null, die));

        // die
        die.AddTransition(new ZenraRen.TransitionComponent(this.hfsm_, die, Priterix_Event.Enemy_Common_Dead,                        null, dead));

        // attack
        attack_start.AddTransition(new ZenraRen.TransitionComponent(this.hfsm_, attack_start, Priterix_Event.Enemy_Charger_Attack,   null, attack));

        // move
        move_to_player.AddTransition(new ZenraRen.TransitionComponent(this.hfsm_, move_to_player,    Priterix_Event.Enemy_Common_Move_To_Player_End, null, attack_start));
        // This closes the attack loop. Move To Player ends into Attack Start, and
        // Enemy_Charger_Attack leads on to Attack. Attack's end event, pushed by
        // ChargerAttackState once its duration passes, returns to Move To Player.
        attack.AddTransition(new ZenraRen.TransitionComponent(this.hfsm_, attack,                    Priterix_Event.Enemy_Charger_Attack_End, null, move_to_player));

        // Transition Any State.
        initial.AddTransition(new ZenraRen.TransitionComponent(this.hfsm_, initial, -1, null, wait_out_of_screen));    // life start.
        // Becoming invisible sends both Wait Out of Screen and Main back to Initial. Initial's
        // only transition, on event -1, leads to Wait Out of Screen.
        wait_out_of_screen.AddTransition(new ZenraRen.TransitionComponent(this.hfsm_, wait_out_of_screen, Valrarel_Event.Component_OnBecameInvisible, null, initial));
        main.AddTransition(new ZenraRen.TransitionComponent(this.hfsm_, main, Valrarel_Event.Component_OnBecameInvisible, null, initial));

        // This is called on the root only after every child is attached, with null because the
        // root has no parent.
        all.SetParentParallelIndex(null, 0);
        // The root is assigned last, so the machine gets it only once the tree and all transitions
        // are complete.
        this.hfsm_.pRootState = all;
    }
}
