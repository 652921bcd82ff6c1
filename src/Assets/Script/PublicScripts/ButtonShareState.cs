/// <summary>
/// Share button states, valued 0, 1 and 2 in declaration order.
/// </summary>
public enum ButtonShareState
{
    isClosed,
    isIcon,
    isShareWindows,
}
