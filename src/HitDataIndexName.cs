/*
 * Which hit a HitData entry is; the fighters that name the members are not in this code.
 */
public enum HitDataIndexName
{
}
