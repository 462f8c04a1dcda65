/*
 * Names the available upgrade kinds; class change is the only one.
 */
namespace Assets.Scripts.Upgrades
{
    public enum UpgradeName
    {
        ClassChange
    }
}
