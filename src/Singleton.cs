/// <summary>
/// 单例：the one object of T, made on first use
/// </summary>
public class Singleton<T> where T : new()
{
    private static T instance;

    public static T _instance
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
