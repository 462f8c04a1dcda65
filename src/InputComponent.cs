/*
 * Each frame reads one player's move, shot and special axes from Unity's input manager and
 * forwards them to the sibling components that implement the matching receiver interface. Axis
 * names are built from the number on the MiniPlayerBase fetched in Start, so that component must
 * sit on the same object. While deactivated, nothing is read or sent.
 */
using UnityEngine;

public class InputComponent : MonoBehaviour, IDeactivateable
{
    /// <summary>
    /// {0} becomes the one-based player number, e.g. Player1 gives "P1Move".
    /// </summary>
    private const string moveAxisName = "P{0}Move";
    private const string shotAxisName = "P{0}Shot";
    private const string specialAxisName = "P{0}Special";

    private MiniPlayerBase playerBase;

    public bool IsDeactivated { private get; set; }

    void Start()
    {
        playerBase = GetComponent<MiniPlayerBase>();
    }

    void Update()
    {
        if (IsDeactivated) return;


        float movement = GetMovementSpeed();
        // Dead zone so small axis noise does not produce a move.
        if (Mathf.Abs(movement) > 0.01f)
        {
            this.ForeachInterface<IMoveInputReceiver>(receiver => receiver.OnMove(movement));
        }


        if (GetActionButtonState())
        {
            this.ForeachInterface<IActionInputReceiver>(receiver => receiver.OnAction());
        }

        if (GetSpecialButtonState())
        {
            this.ForeachInterface<ISpecialActionReceiver>(receiver => receiver.OnSpecialAction());
        }
    }

    public float GetMovementSpeed()
    {
        return Input.GetAxis(ToInputName(moveAxisName));
    }

    public bool GetActionButtonState()
    {
        return Input.GetAxis(ToInputName(shotAxisName)) > 0;
    }

    public bool GetSpecialButtonState()
    {
        return Input.GetAxis(ToInputName(specialAxisName)) > 0;
    }

    private string ToInputName(string inputName)
    {
        var number = playerBase.Number;
        // Enum values start at zero, hence the added one.
        return string.Format(inputName, (int)number + 1);
    }
}
