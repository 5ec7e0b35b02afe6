/// <summary>
/// Static score and level carried into the next load of the game scene.
/// </summary>
public class PlayerData
{
    public static int Level = 15;
    public static int Score = 0;

    public static void Reset()
    {
        Level = 15;
        Score = 0;
    }
}
