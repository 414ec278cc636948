// Stands in for Enterprise Library's Caching block: an in-memory cache manager, only the members
// this library and its sites call.
using System.Collections;

namespace Microsoft.Practices.EnterpriseLibrary.Caching
{
    public interface ICacheManager
    {
        int Count { get; }
        void Add(string key, object value);
        object GetData(string key);
        void Flush();
    }

    public class CacheManager : ICacheManager
    {
        private readonly Hashtable items = Hashtable.Synchronized(new Hashtable());

        public int Count
        {
            get { return items.Count; }
        }

        public void Add(string key, object value)
        {
            items[key] = value;
        }

        public object GetData(string key)
        {
            return items[key];
        }

        public void Flush()
        {
            items.Clear();
        }
    }
}
