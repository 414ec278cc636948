/*
 * Gives LINQ to SQL tables for entity types and reports whether the context is read-only.
 */
using System.Data.Linq;

namespace RenneDor.Ezsocio.Core.Repository
{
    public interface IRepositoryContext
    {
        Table<TEntity> GetTable<TEntity>() where TEntity : class;
        bool IsReadOnly{ get; }
    }
}
