/*
 * Links the shot button to the current formation's attack and applies timed damage buffs. Each
 * buff adds its multiplier to DamageMultiplier and subtracts it after the delay, so overlapping
 * buffs stack additively.
 */
using System.Collections;
using UnityEngine;

public class MiniPlayerAttack : AttackComponent, IActionInputReceiver
{
    #region Actions

    public void OnAction()
    {
        currentFormation.Attack();
    }

    #endregion

    public void AddDamageBuff(float timeInSeconds, float multiplier)
    {
        StartCoroutine(BuffCoroutine(timeInSeconds, multiplier));
    }

    private IEnumerator BuffCoroutine(float time, float multiplier)
    {
        DamageMultiplier += multiplier;
        yield return new WaitForSeconds(time);
        DamageMultiplier -= multiplier;
    }
}
