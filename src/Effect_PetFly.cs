/*
 * Plays a pet animation once at a position. Show creates it at z -50 and returns its transform,
 * and Update destroys it after one full pass of layer 0, or at once if no animator is assigned.
 */
using UnityEngine;

public class Effect_PetFly : MonoBehaviour
{
    public Animator animator;

    void Start()
    {

    }

    void Update()
    {
        if (animator == null)
        {
            Destroy(gameObject);
            return;
        }
        if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1)
        {
            Destroy(gameObject);
        }
    }


    void Init()
    {

    }
    public static Transform Show(Effect_PetFly prefab, Vector3 pos)
    {
        Effect_PetFly effect = Instantiate(prefab);
        effect.gameObject.SetActive(true);
        effect.transform.position = new Vector3(pos.x, pos.y, -50);
        effect.Init();
        return effect.transform;
    }
}
