// Stand-in for the two pressure plates, a device: it holds the weight on each plate, in kg, as the
// host sets it.
public static class PressurePlates
{
    public static float LeftWeight;
    public static float RightWeight;
}
