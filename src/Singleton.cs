/// <summary>
/// 普通类单例，首次使用时创建
/// </summary>
public class Singleton<T> where T : class, new()
{
    /// <summary>
    /// Static fields belong to each closed type, so Singleton&lt;A&gt; and Singleton&lt;B&gt; each
    /// keep a separate instance, created the first time instance is read.
    /// </summary>
    private static T _instance;

    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }
}
