/*
 * Plays a pickup animation for one prop type and then removes itself. Init activates only the
 * child frame whose array index equals the PropType value and uses that frame's Animator. When one
 * pass of the animation ends, the object is destroyed, and the oxygen prop also launches the
 * oxygen-to-bar effect.
 */
using UnityEngine;

public class Effect_PropFly : MonoBehaviour {
    public SpriteRenderer[] frame;
    private PropType propType;
    private Animator animator;

    void Start() {

    }

    void Update() {
        if (animator == null) {
            Destroy(gameObject);
            return;
        }
        if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1) {
            animator.Stop();
            Destroy(gameObject);
            if (propType == PropType.PropType_少量痒气) {
                // Destroy takes effect at the end of the frame, so the position can still be read
                // here.
                Effect_OxyFlyToBar.Show(transform.position);
            }
        }
    }

    void To消失() {
        Destroy(gameObject);
    }

    /// <summary>
    /// The frame array must be in the same order as the PropType values. An unmatched type leaves
    /// animator null, and Update then destroys the effect.
    /// </summary>
    void Init(PropType propType) {
        this.propType = propType;
        int showIndex = (int)(propType);
        for (int i = frame.Length - 1; i >= 0; i--) {
            frame[i].gameObject.SetActive(i == showIndex);
            if (i == showIndex) {
                animator = frame[i].gameObject.GetComponent<Animator>();
            }
        }
    }
    public static void Show(Effect_PropFly prefab, PropType propType, Vector3 pos) {
        Effect_PropFly effect = Instantiate(prefab);
        effect.gameObject.SetActive(true);
        effect.transform.position = new Vector3(pos.x, pos.y, -50);
        effect.Init(propType);
    }
}
