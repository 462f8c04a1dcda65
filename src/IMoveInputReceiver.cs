/// <summary>
/// Receives the signed move axis; InputComponent skips values within 0.01 of zero.
/// </summary>
public interface IMoveInputReceiver
{
    void OnMove(float speed);
}
