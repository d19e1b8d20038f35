/*
 * The music tracks AudioManager plays.
 */
public enum MusicIndex
{
    MAIN,
    ARCADE,
    PREPARE,
    VERUS
}
