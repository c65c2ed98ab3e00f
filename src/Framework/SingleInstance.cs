/*
 * Creates one T for each closed generic type on the first read of instance and returns the same
 * object afterwards.
 */
namespace Utils
{
    /// <summary>
    /// 单例(首次访问时创建)
    /// </summary>
    public class SingleInstance<T> where T : new()
    {
        private static T _instance;

        public static T instance
        {
            get
            {
                // For a struct T, _instance is never null, so the default value is returned.
                if (_instance == null) _instance = new T();
                return _instance;
            }
        }
    }
}
