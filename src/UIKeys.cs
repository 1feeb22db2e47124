/*
 * Defines the menu input set: the constructor registers each named action, and the static Create
 * returns an instance with default keyboard and controller bindings attached. Menus need the
 * instance from Create, since actions made only by the constructor have no bindings. Its direction
 * actions take WASD as well as the arrow keys, which the gameplay set does not.
 */
using InControl;

public class UIKeys : PlayerActionSet
{
    public PlayerAction NavUp; //Moving up, per line
    public PlayerAction NavDown;
    public PlayerAction NavLeft;
    public PlayerAction NavRight;

    //Mouse seems to be built in, a mouse click will activate the buttons and scrolling
    public PlayerAction Confirm; //Button activation
    public PlayerAction Cancel; //Immediately exit sub-menu back to home menu

    public PlayerAction AccessTopMenu; //Top corner
    public PlayerAction AccessSkullQueue; //Bottom corner

    public PlayerAction IncreaseAmount; //Purchase and respawn limit etc.
    public PlayerAction DecreaseAmount;

    public UIKeys()
    {
        NavUp = CreatePlayerAction("Up");
        NavDown = CreatePlayerAction("Down");
        NavLeft = CreatePlayerAction("Left");
        NavRight = CreatePlayerAction("Right");

        Confirm = CreatePlayerAction("Confirm");
        Cancel = CreatePlayerAction("Cancel");

        AccessTopMenu = CreatePlayerAction("Access Top Menu");
        AccessSkullQueue = CreatePlayerAction("Access Skull Queue");

        IncreaseAmount = CreatePlayerAction("Increase Amount");
        DecreaseAmount = CreatePlayerAction("Decrease Amount");
    }

    /// <summary>
    /// Creating new full keybind setup
    /// </summary>
    public static UIKeys Create()
    {
        UIKeys kb = new UIKeys();

        // Navigation has four sources per direction: a letter key, an arrow key, the left stick
        // and the d-pad.
        kb.NavUp.AddDefaultBinding(Key.W);
        kb.NavUp.AddDefaultBinding(Key.UpArrow);
        kb.NavUp.AddDefaultBinding(InputControlType.LeftStickUp);
        kb.NavUp.AddDefaultBinding(InputControlType.DPadUp);

        kb.NavDown.AddDefaultBinding(Key.S);
        kb.NavDown.AddDefaultBinding(Key.DownArrow);
        kb.NavDown.AddDefaultBinding(InputControlType.LeftStickDown);
        kb.NavDown.AddDefaultBinding(InputControlType.DPadDown);

        kb.NavLeft.AddDefaultBinding(Key.A);
        kb.NavLeft.AddDefaultBinding(Key.LeftArrow);
        kb.NavLeft.AddDefaultBinding(InputControlType.LeftStickLeft);
        kb.NavLeft.AddDefaultBinding(InputControlType.DPadLeft);

        kb.NavRight.AddDefaultBinding(Key.D);
        kb.NavRight.AddDefaultBinding(Key.RightArrow);
        kb.NavRight.AddDefaultBinding(InputControlType.LeftStickRight);
        kb.NavRight.AddDefaultBinding(InputControlType.DPadRight);

        //Controller directional input
        kb.NavUp.StateThreshold = 0.85f;
        // A 0.85 threshold means stick movement below that value is ignored, so the menu selection
        // only moves on a deliberate push.
        kb.NavDown.StateThreshold = 0.85f;
        kb.NavLeft.StateThreshold = 0.85f;
        kb.NavRight.StateThreshold = 0.85f;

        kb.Confirm.AddDefaultBinding(Key.Return);
        kb.Confirm.AddDefaultBinding(InputControlType.Action1);

        // Cancel has three bindings: Escape on the keyboard and either Start or Action2 on a
        // controller.
        kb.Cancel.AddDefaultBinding(Key.Escape);
        kb.Cancel.AddDefaultBinding(InputControlType.Start);
        kb.Cancel.AddDefaultBinding(InputControlType.Action2);

        // These corner-menu and amount actions get controller bindings only, so they have no
        // default keyboard key.
        kb.AccessTopMenu.AddDefaultBinding(InputControlType.Action3);

        kb.AccessSkullQueue.AddDefaultBinding(InputControlType.Action4);

        kb.IncreaseAmount.AddDefaultBinding(InputControlType.RightBumper);
        kb.DecreaseAmount.AddDefaultBinding(InputControlType.LeftBumper);

        return kb;
    }
}
