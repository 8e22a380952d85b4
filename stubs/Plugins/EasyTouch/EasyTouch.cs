// Stand-in for the EasyTouch plug-in's gesture events: the host raises pinch and twist gestures.
public class EasyTouch
{
    public delegate void PinchInHandler(Gesture gesture);
    public delegate void PinchOutHandler(Gesture gesture);
    public delegate void TwistHandler(Gesture gesture);

    public static event PinchInHandler On_PinchIn;
    public static event PinchOutHandler On_PinchOut;
    public static event TwistHandler On_Twist;

    public static void RaisePinchIn(Gesture gesture)
    {
        On_PinchIn?.Invoke(gesture);
    }

    public static void RaisePinchOut(Gesture gesture)
    {
        On_PinchOut?.Invoke(gesture);
    }

    public static void RaiseTwist(Gesture gesture)
    {
        On_Twist?.Invoke(gesture);
    }
}
