/// <summary>
/// Receives the shot button; InputComponent calls OnAction every frame its axis is positive.
/// </summary>
public interface IActionInputReceiver
{
    void OnAction();
}
