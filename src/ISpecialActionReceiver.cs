/// <summary>
/// Receives the special button; InputComponent calls OnSpecialAction every frame its axis is
/// positive.
/// </summary>
public interface ISpecialActionReceiver
{
    void OnSpecialAction();
}
