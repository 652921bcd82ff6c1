/// <summary>
/// Holds the Close_Button object name as a string constant.
/// </summary>
public class StoreSceneUiStrName
{
    public const string Close_Button = "Close_Button";
}
