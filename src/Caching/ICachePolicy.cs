/*
 * Contract for storing and reading cached objects by string key.
 */
namespace RenneDor.Ezsocio.Core.Caching
{
    public interface ICachePolicy
    {
        void Add(string key, object value);
        object Get(string key);
    }
}
