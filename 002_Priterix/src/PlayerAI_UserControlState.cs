/*
 * AI state for user control. It caches the AIPlayerInputControllerComponent from the same object
 * at initialization and does nothing in any lifecycle hook or notification.
 */
using ZenraRen;
using Priterix.Player.AI;

public class PlayerAI_UserControlState : State{

	private AIPlayerInputControllerComponent ai_;
    public PlayerAI_UserControlState() : base(){
    }

    public override void InitializeState()
    {
        base.InitializeState();
		// Unity's GetComponent returns null here if the object has no such component.
		ai_ = pGameObjectTransform.GetComponent<AIPlayerInputControllerComponent>();
    }

    public override void CheckNotification(object sender, params object[] notification_parameters) {
    }

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
	}
	
	protected override void Enter(int event_code, object sender, params object[] event_parameters) {

	}
	
	protected override void Exit(int event_code, object sender, params object[] event_parameters) {
	}
	
	protected override void LateUpdate() {
	}

	protected override void Update() {

	}
}
