/*
 * Moves a Transform toward movePosition along x and y at speed units per second per axis, landing
 * exactly on the target and then disabling itself. Awake seeds the target with the current
 * position, so the first Update disables the component unless movePosition has been changed by
 * then.
 */
using UnityEngine;

 public class Mover : MonoBehaviour
{
    public enum MoveMode : byte { local = 0, global };
    public MoveMode moveMode;
    public Transform moveTransform;         //要移动的对象们
    
    public Vector3 movePosition;             //要移动的目标点
    public float speed = 1;             //移动速度

    


    void Awake()
    {
        if (!moveTransform)
        {
            moveTransform = transform;
        }

        movePosition = moveMode == MoveMode.local ? moveTransform.localPosition : moveTransform.position;
    }

    void Update()
    {
        //取当前坐标
        var pos = moveMode == MoveMode.local ? moveTransform.localPosition : moveTransform.position;
        // Only x and y are compared, so a z difference never keeps it running; exact equality
        // works because the clamps below land on the target.
        if (pos.x == movePosition.x && pos.y == movePosition.y)
        {
            enabled = false;
            return;
        }
        //偏移正负判断

        var isPositiveX = movePosition.x - pos.x >= 0;
        var isPositiveY = movePosition.y - pos.y >= 0;

        // z is kept from pos; only x and y move.
        var changePos = pos;

        // Each axis steps independently, so diagonal travel is faster and one axis can arrive
        // first; with speed 2 and deltaTime 0.5 the step is 1.
        changePos.x = pos.x + (Time.deltaTime * speed) * (isPositiveX ? 1 : -1);
        changePos.y = pos.y + (Time.deltaTime * speed) * (isPositiveY ? 1 : -1);
        // Clamp so the step cannot overshoot: from x 0 toward 0.6 with step 1, x becomes 0.6
        // rather than 1.
        changePos.x = isPositiveX ? changePos.x > movePosition.x ? movePosition.x : changePos.x : changePos.x < movePosition.x ? movePosition.x : changePos.x;
        changePos.y = isPositiveY ? changePos.y > movePosition.y ? movePosition.y : changePos.y : changePos.y < movePosition.y ? movePosition.y : changePos.y;

        if (moveMode == MoveMode.local)
        {
            moveTransform.localPosition = changePos;
        }
        else
        {
            moveTransform.position = changePos;
        }
    }
}
