/*
 * Fires the Animator's Shot trigger on request. The trigger hash is computed once, when the
 * component is created.
 */
using UnityEngine;

public class ShootAnimation : MonoBehaviour {

    Animator animator;
    int shot = Animator.StringToHash("Shot");

    void Start() {
        animator = GetComponent<Animator>();
    }

    public void PlayShotAnimation() {
        animator.SetTrigger(shot);
    }
}
