/*
 * Gives each type parameter one instance of its own, created on the first read of Instance.
 */
namespace Seldalia.AppCommon.System
{
    /// <summary>シングルトン（初回の参照で生成）</summary>
    public abstract class Singleton<T> where T : class, new()
    {
        private static T instance;

        public static T Instance => instance ??= new T();
    }
}
