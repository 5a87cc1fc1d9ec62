/*
 * Gives static, key-based read and write access to settings of type T. Each call opens its own
 * SettingsQuery<T> and disposes it when done.
 */
namespace lanviNix
{
    public abstract class SettingsBase<T>
    {
        protected SettingsBase()
        {
        }

        public static T GetValue(string key)
        {
            using (var query = new SettingsQuery<T>())
            {
                return query.GetValue(key);
            }
        }

        public static void SetValue(string key, T value)
        {
            using (var query = new SettingsQuery<T>())
            {
                query.SetValue(key, value);
            }
        }
    }
}
