/*
 * Outside UI layers, plays animaName one second after Start and switches to the "Stop" state after
 * animLength seconds. It then waits a random from–to seconds and repeats.
 */
using UnityEngine;

public class RandomAnimator : MonoBehaviour
{ 
    public string animaName;
    public Animator animator;
    public float animLength;
    public float from = 5;
    public float to = 10;
 
    void Start()
    {
        animator = this.GetComponent<Animator>();

        string layerName = LayerMask.LayerToName(gameObject.layer);
        // On a layer whose name starts with "UI", the Animator stays disabled and no loop starts.
        if (layerName.StartsWith("UI"))
        {
            animator.enabled = false;
            return;
        }

        Invoke("StartAnim", 1);
        animator.enabled = true;
    }
     
    void StartAnim()
    {
        animator.Play(animaName); 
        Invoke("StopAnim", animLength);
    }

    /// 停止动画
    /// stop anim.
    void StopAnim()
    {
        animator.Play("Stop");
        Invoke("StartAnim", UnityEngine.Random.Range(from, to));
    }
}
