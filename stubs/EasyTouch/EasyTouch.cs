// Stand-in for EasyTouch 3 (global namespace): raises On_TouchStart when the pointer goes down, with the
// object under it, and On_Swipe while it is held and moving. Input comes from the engine stand-in.
using UnityEngine;

public class EasyTouch : MonoBehaviour
{
    public enum SwipeType { None, Left, Right, Up, Down, Other }
    public delegate void TouchStartHandler(Gesture gesture);
    public delegate void SwipeHandler(Gesture gesture);

    static TouchStartHandler touchStart;
    static SwipeHandler swipe;
    static Vector3 lastPosition;
    static bool hooked;

    public static event TouchStartHandler On_TouchStart { add { Hook(); touchStart += value; } remove { touchStart -= value; } }
    public static event SwipeHandler On_Swipe { add { Hook(); swipe += value; } remove { swipe -= value; } }

    static void Hook()
    {
        if (hooked) return;
        hooked = true;
        Engine.BeforeUpdate += Process;
    }

    static void Process()
    {
        Vector3 position = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
            touchStart?.Invoke(new Gesture { position = position, pickedObject = Physics.Pick(position) });
        else if (Input.GetMouseButton(0) && position != lastPosition)
        {
            Vector2 delta = position - lastPosition;
            swipe?.Invoke(new Gesture { position = position, deltaPosition = delta, pickedObject = Physics.Pick(position), swipe = Direction(delta) });
        }
        lastPosition = position;
    }

    static SwipeType Direction(Vector2 delta)
    {
        if (delta.magnitude < 1e-3f) return SwipeType.None;
        float angle = Mathf.Atan2(delta.y, delta.x) * 180 / Mathf.PI;
        if (angle > -45 && angle <= 45) return SwipeType.Right;
        if (angle > 45 && angle <= 135) return SwipeType.Up;
        if (angle > -135 && angle <= -45) return SwipeType.Down;
        return SwipeType.Left;
    }
}

public class Gesture
{
    public Vector2 position, deltaPosition;
    public GameObject pickedObject;
    /// <summary>The stand-in has no UI raycaster, so no UI element is ever under the pointer.</summary>
    public GameObject pickedUIElement;
    public EasyTouch.SwipeType swipe;

    public float GetSwipeOrDragAngle() => Mathf.Atan2(deltaPosition.y, deltaPosition.x) * 180 / Mathf.PI;
}
