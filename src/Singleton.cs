/*
 * Gives a plain class one shared instance, I, made on first use.
 */
public class Singleton<T> where T : class, new()
{
    private static T instance;

    public static T I
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}
