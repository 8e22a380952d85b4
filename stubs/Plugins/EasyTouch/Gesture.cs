// Stand-in for the EasyTouch plug-in's Gesture: the pinch and twist amounts of one gesture.
public class Gesture
{
    public float deltaPinch;
    public float twistAngle;
}
