using UnityEngine;

/// <summary>
/// Game-wide state shared by the gameplay scripts: the index of the current vehicle and of the
/// excavator colour, which starts from the colour saved under "CurrentTexture".
/// </summary>
public static class GameConstant
{
    public static int vehicleNo;
    public static int currentTexure = PlayerPrefs.GetInt("CurrentTexture");
}
