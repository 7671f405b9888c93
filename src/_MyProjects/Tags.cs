/// <summary>
/// Collects Unity tag names as string constants, so code can refer to each tag by one shared name.
/// </summary>
public class Tags
{
    public const string PlayerTag = "Player";
    public const string CoinTag = "Coin";
    public const string ObstacleTag = "Obstacle";
    public const string GroundTag = "Ground";
    public const string FruitTag = "Fruit";
    public const string GameControllerTag = "GameController";
    public const string GameManagerTag = "GameManager";
}
