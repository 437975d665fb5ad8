/*
 * Places the object over a UI target, then toggles between standing and walking on each mouse
 * release. Start converts trsTarget's position through the UI camera to screen space and back
 * through the main camera to world space, with z set to 0. The Animator integer "curState" holds
 * the state, and Update moves along x only in state 1.
 */
using UnityEngine;

public class TestAnimation : MonoBehaviour
{

    public Transform trsTarget;
    public Transform mainCamera;
    public Transform uiCamera;
    Animator animator;
    float speed = -1;
    // Use this for initialization
    void Start()
    {
        PetFollowUI();
        animator = transform.GetComponent<Animator>();
        animator.SetInteger("curState", 0);
    }

    // Update is called once per frame
    void Update()
    {
        int curState = animator.GetInteger("curState");
        switch (curState)
        {
            case 1:
                // Moves speed units per second along local x; the sign sets the direction.
                transform.Translate(new Vector3(speed * Time.deltaTime, 0, 0));
                break;
        }
    }

    void OnMouseUp()
    {
        int curState = animator.GetInteger("curState");
        if (curState == 0)
        {
            animator.SetInteger("curState", 1);
        }
        else
        {
            // Each stop flips the sign, so the next walk goes the other way: the first walk runs
            // at -1, the second at +1.
            speed = -speed;
            animator.SetInteger("curState", 0);
        }
    }

    void PetFollowUI()
    {
        Vector3 pos = trsTarget.position;
        pos = uiCamera.GetComponent<Camera>().WorldToScreenPoint(pos);
        pos = mainCamera.GetComponent<Camera>().ScreenToWorldPoint(pos);
        pos.z = 0;
        transform.position = pos;
    }
}
