/*
 * The play modes, in the order of the mode buttons. A game-mode record's id is
 * difficulty * 4 + mode.
 */
public enum GameMode
{
    ARCADE,
    VERSUS,
    SURVIVAL,
    TRANING
}
