using System.Web;


namespace RenneDor.Ezsocio.Core.Caching
{
    public class AspNetCachePolicy : ICachePolicy
    {
        #region ICachePolicy Members

        /// <summary>
        /// Add a cache item.
        /// </summary>
        /// <param name="key">The key of the cache item.</param>
        /// <param name="value">The value of the cache item.</param>
        public void Add(string key, object value)
        {
            HttpContext.Current.Cache.Insert(key, value);
        }

        /// <summary>
        /// Get a cache item value.
        /// </summary>
        /// <param name="key">The key of the cache item.</param>
        /// <returns>The value of the cache item.</returns>
        public object Get(string key)
        {
            return HttpContext.Current.Cache.Get(key);
        }
        #endregion
    }
}
