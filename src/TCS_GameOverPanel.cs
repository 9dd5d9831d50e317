/// <summary>Shown when the game is over.</summary>
public class TCS_GameOverPanel : TCS_Singleton<TCS_GameOverPanel> {

    public string title;        //title on the panel, null while hidden
    public int coins;           //coins on the panel

    /// <summary>
    /// A non-null title afterwards means the panel is showing.
    /// </summary>
    public void Show(string title, int coins)
    {
        this.title = title;
        this.coins = coins;
    }
}
