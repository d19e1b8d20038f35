/*
 * Which fighter sound a SoundData entry is; the fighters that name the members are not in this
 * code.
 */
public enum SoundIndex
{
}
