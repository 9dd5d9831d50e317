/// <summary>The game's settings.</summary>
public class TCS_Properties : TCS_Singleton<TCS_Properties> {

    public float timeScale = 1;     //speed of the game
}
