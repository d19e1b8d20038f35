/*
 * The menu sounds AudioManager plays.
 */
public enum MenuSoundIndex
{
    CLICK,
    BACK,
    CHOOSE
}
