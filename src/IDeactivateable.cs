/// <summary>
/// Write-only flag through which a component's behavior is switched off and on.
/// </summary>
public interface IDeactivateable
{
    bool IsDeactivated { set; }
}
