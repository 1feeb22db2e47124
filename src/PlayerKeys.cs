/*
 * Defines the gameplay input set: the constructor registers each named action, and the static
 * Create builds an instance and attaches default keyboard and controller bindings to those
 * actions. Create is the path that yields usable bindings; a bare constructor gives actions with
 * none.
 */
using InControl;

public class PlayerKeys : PlayerActionSet
{
    public PlayerAction Up;
    public PlayerAction Down;
    public PlayerAction Left;
    public PlayerAction Right;

    public PlayerAction NextTarget;
    public PlayerAction PreviousTarget;

    public PlayerAction ToggleSkullType; //Switch bullet types

    public PlayerKeys()
    {
        Up = CreatePlayerAction("Up");
        Down = CreatePlayerAction("Down");
        Left = CreatePlayerAction("Left");
        Right = CreatePlayerAction("Right");

        NextTarget = CreatePlayerAction("Next Target");
        PreviousTarget = CreatePlayerAction("Previous Target");

        ToggleSkullType = CreatePlayerAction("Toggle Skull Type");
    }

    //Create all the keybinds
    public static PlayerKeys Create()
    {
        PlayerKeys kb = new PlayerKeys();

        //Normal keybinds
        kb.Up.AddDefaultBinding(Key.UpArrow);
        // Each direction gets three sources, an arrow key, the left stick and the d-pad, so any
        // one of them drives the same action.
        kb.Up.AddDefaultBinding(InputControlType.LeftStickUp);
        kb.Up.AddDefaultBinding(InputControlType.DPadUp);

        kb.Down.AddDefaultBinding(Key.DownArrow);
        kb.Down.AddDefaultBinding(InputControlType.LeftStickDown);
        kb.Down.AddDefaultBinding(InputControlType.DPadDown);

        kb.Left.AddDefaultBinding(Key.LeftArrow);
        kb.Left.AddDefaultBinding(InputControlType.LeftStickLeft);
        kb.Left.AddDefaultBinding(InputControlType.DPadLeft);

        kb.Right.AddDefaultBinding(Key.RightArrow);
        kb.Right.AddDefaultBinding(InputControlType.LeftStickRight);
        kb.Right.AddDefaultBinding(InputControlType.DPadRight);

        //Controller directional input
        kb.Up.StateThreshold = 0.85f;
        // Like Up, each direction only counts as pressed once its input passes 0.85, so a stick
        // nudged part way does not trigger it.
        kb.Down.StateThreshold = 0.85f;
        kb.Left.StateThreshold = 0.85f;
        kb.Right.StateThreshold = 0.85f;

        // Target cycling pairs D with the right bumper and A with the left bumper.
        kb.NextTarget.AddDefaultBinding(Key.D);
        kb.NextTarget.AddDefaultBinding(InputControlType.RightBumper);
        kb.PreviousTarget.AddDefaultBinding(Key.A);
        kb.PreviousTarget.AddDefaultBinding(InputControlType.LeftBumper);

        // Space on the keyboard and Action1 on a controller both toggle the skull type.
        kb.ToggleSkullType.AddDefaultBinding(Key.Space);
        kb.ToggleSkullType.AddDefaultBinding(InputControlType.Action1);

        return kb;
    }
}
