/*
 * Switches which of the trs children is visible, based on key presses. I, R, L, U, D, J, T and F
 * select indices 0 to 7, and ChangeAction activates only the child at the current index.
 */
using UnityEngine;

public class PlayerUni2D : MonoBehaviour
{
    public const int PlayerAnimatorIndex_Idle = 0;
    public const int PlayerAnimatorIndex_Run = 1;
    public const int PlayerAnimatorIndex_Action_L = 2;
    public const int PlayerAnimatorIndex_Action_U = 3;
    public const int PlayerAnimatorIndex_Action_D = 4;
    public const int PlayerAnimatorIndex_Jump = 5;
    public const int PlayerAnimatorIndex_Trip = 6;
    public const int PlayerAnimatorIndex_Flat = 7;
    
    public Transform[] trs;

    private int curState;
    private int nextState;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Because of the else-if chain, only the first matching key released in a frame counts.
        if (Input.GetKeyUp(KeyCode.I))
        {
            nextState = PlayerAnimatorIndex_Idle;
        }
        else if (Input.GetKeyUp(KeyCode.R))
        {
            nextState = PlayerAnimatorIndex_Run;
        }
        else if (Input.GetKeyUp(KeyCode.L))
        {
            nextState = PlayerAnimatorIndex_Action_L;
        }
        else if (Input.GetKeyUp(KeyCode.U))
        {
            nextState = PlayerAnimatorIndex_Action_U;
        }
        else if (Input.GetKeyUp(KeyCode.D))
        {
            nextState = PlayerAnimatorIndex_Action_D;
        }
        else if (Input.GetKeyUp(KeyCode.J))
        {
            nextState = PlayerAnimatorIndex_Jump;
        }
        else if (Input.GetKeyUp(KeyCode.T))
        {
            nextState = PlayerAnimatorIndex_Trip;
        }
        else if (Input.GetKeyUp(KeyCode.F))
        {
            nextState = PlayerAnimatorIndex_Flat;
        }

        // Applies a pending index once. ChangeAction never sets nextState, so the loop body runs a
        // single time per frame. nextState starts at 0, so the first frame shows index 0.
        do
        {
            if (nextState != -1)
            {
                curState = nextState;
                nextState = -1;
                ChangeAction();
            }
            switch (curState)
            {
                case 0:
                    break;
                default:
                    break;
            }
        }
        while (nextState != -1);
    }

    private void ChangeAction()
    {
        for(int i = 0; i < trs.Length; i++)
        {
            // An index outside trs matches no child, so every child is hidden.
            trs[i].gameObject.SetActive(i == curState);
        }
    }
}
