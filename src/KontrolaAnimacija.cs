using UnityEngine;

/// <summary>
/// The pet's animations.
/// </summary>
public class KontrolaAnimacija : MonoBehaviour {

    public Animator animator;

    public void UgasiSlushanje()
    {
        animator.SetBool("slusa", false);
    }
}
