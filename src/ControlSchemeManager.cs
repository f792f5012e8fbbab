/// <summary>
/// Keeps which controller layout is loaded and which input maps are on.
/// </summary>
public static class ControlSchemeManager
{
    public const int LAYOUT_1_ID = 1;
    public const int LAYOUT_2_ID = 2;
    public const int LAYOUT_3_ID = 3;
    public const int LAYOUT_4_ID = 4;

    public static int currentLayout = LAYOUT_1_ID;
    public static bool isDefaultMapEnabled = true;
    public static bool isUIMapEnabled = true;

    public static void LoadNewLayout(int layoutID)
    {
        currentLayout = layoutID;
    }

    public static void EnableDefaultMap(bool enable)
    {
        isDefaultMapEnabled = enable;
    }

    public static void EnableUIMap(bool enable)
    {
        isUIMapEnabled = enable;
    }
}
