/// <summary>
/// Music button states: mute is 0, play is 1.
/// </summary>
public enum MusicBtnState
{
    mute,
    play,
}
