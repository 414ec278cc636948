/*
 * Supplies the complete list of cached business items of one type.
 */
using System.Collections.Generic;

namespace RenneDor.Ezsocio.Core.Caching
{
    public interface IBusinessCache<TDependency> where TDependency:class 
    {
        List<TDependency> GetAllData();
    }
}
