/*
 * Moves a CharacterController to a target over a given time. It spreads the displacement across
 * whole physics steps and passes the matching per-second velocity to SimpleMove on each step.
 */
using UnityEngine;

public class CharaterTweenMove : MonoBehaviour
{
    private CharacterController mCharacterController;
    private Vector3 FrameMoveSpeed;
    private int FrameNum = 0;

    public static void Begin(CharacterController controller, Vector3 targetPos, float time)
    {
        CharaterTweenMove mMove = controller.GetComponent<CharaterTweenMove>();
        if (mMove == null)
        {
            mMove = controller.gameObject.AddComponent<CharaterTweenMove>();
        }
        mMove.BeginMove(controller, targetPos, time);
    }

    public void BeginMove(CharacterController controller, Vector3 targetPos, float time)
    {
        this.mCharacterController = controller;
        // Example: 3 units in 0.5 s with fixedDeltaTime 0.02 gives 25 steps at 3 × 50 / 25 = 6
        // units per second. A time shorter than one step gives 0 steps, so nothing moves.
        FrameNum = (int)(time / Time.fixedDeltaTime);
        FrameMoveSpeed = (targetPos - this.transform.position) * (1 / Time.fixedDeltaTime) / FrameNum;
    }

    void FixedUpdate()
    {
        if (FrameNum <= 0)
        {
            return;
        }
        mCharacterController.SimpleMove(FrameMoveSpeed);
        FrameNum --;
    }
}
