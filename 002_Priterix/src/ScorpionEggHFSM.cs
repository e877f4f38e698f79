/// <summary>
/// Builds the egg's hierarchical state machine in Initialization. A parallel ROOT holds an Initial
/// state and a parallel Main state, and Main holds Idle and ScorpionEggDieState. Any event moves
/// Initial into Main, a PopTransition event takes Main back to Initial, and a HealthZero event
/// takes Idle to Die, where the egg is destroyed. Every state shares the egg's transform and the
/// single hfsm_ instance, and the finished tree is installed through pRootState. ScorpionEgg calls
/// InitializeHFSM when it is created and later pushes its Spawn and Die events into this machine.
/// </summary>
public class ScorpionEggHFSM : ZenraRen.HFSMComponent
{
    
        protected override void Initialization()
        {
            var root = transform;
            hfsm_ = new ZenraRen.HFSM(root);

            // ROOT
            var r = new ZenraRen.EmptyState();
            r.InitializeStateBasics(root, hfsm_, (int)ZenraRen.StateCodeEnum.ROOT, "ROOT");
            r.AddParallel();

            // Main
            var M = new ZenraRen.EmptyState();
            M.InitializeStateBasics(root, hfsm_, (int)ScorpionEggStateCodeEnum.Main, "Main");
            M.AddParallel();
            r.AddChild((int)ZenraRen.StateTypeEnum.Initial, M, false);

            // Die
            var Die = new ScorpionEggDieState();
            Die.InitializeStateBasics(root, hfsm_, (int)ScorpionEggStateCodeEnum.Die, "Die");
            M.AddChild((int)ZenraRen.StateTypeEnum.Initial, Die, false);

            // Idle
            var Idle = new ZenraRen.EmptyState();
            Idle.InitializeStateBasics(root, hfsm_, (int)ScorpionEggStateCodeEnum.Idle, "Idle");
            M.AddChild((int)ZenraRen.StateTypeEnum.Initial, Idle, true);

            // Initial
            var Initial = new ZenraRen.EmptyState();
            Initial.InitializeStateBasics(root, hfsm_, (int)ScorpionEggStateCodeEnum.Initial, "Initial");
            r.AddChild((int)ZenraRen.StateTypeEnum.Initial, Initial, true);

            Initial.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Initial, (int)ZenraRen.EventCodeEnum.Any, null, M));
            M.AddTransition(new ZenraRen.TransitionComponent(hfsm_, M, (int)ZenraRen.EventCodeEnum.PopTransition, null, Initial));
            Idle.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Idle, (int)ZenraRen.EventCodeEnum.HealthZero, null, Die));
            r.SetParentParallelIndex(null, (int)ZenraRen.HFSMParallelEnum.Main);

            hfsm_.pRootState = r;
        }
    
}
