/*
 * Abstract base for caches over a dependency type. Unity injects an Enterprise Library cache
 * manager registered as UCenterCacheManager, which subclasses reach through CacheManager.
 * GetAllDependencies loads every TDependency item supplied by an IBusinessCache<TDependency>.
 */
using System.Collections.Generic;
using System.Web;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.Unity;

namespace RenneDor.Ezsocio.Core.Caching
{
    /// <summary>
    /// 缓存管理抽象基类
    /// </summary>
    /// <typeparam name="TDependency"></typeparam>
    public abstract class CacheBase<TDependency> where TDependency:class 
    {
        private readonly ICacheManager cacheManager;
        private List<TDependency> dependencies;
        
        public CacheBase()
        {
            dependencies = null;
        }

        [InjectionConstructor]
        public CacheBase([Dependency("UCenterCacheManager")]ICacheManager cacheManager)
            : this()
        {
            this.cacheManager = cacheManager;
        }

        protected ICacheManager CacheManager
        {
            get { return cacheManager; }
        }


        public void GetAllDependencies()
        {
            var currentContext = HttpContext.Current;
            // Needs a current HttpContext whose Application state holds an IUnityContainer under
            // repositoryContainer. Items are appended, so a second call adds the whole list again.
            var dependencyArray = ((IUnityContainer)currentContext.Application["repositoryContainer"]).Resolve<IBusinessCache<TDependency>>().GetAllData();//获取装置类型列表
            if (dependencies == null)
                dependencies = new List<TDependency>();
            foreach (var dependency in dependencyArray)
            {
                dependencies.Add(dependency);
            }
        }

        public void Flush()
        {
            cacheManager.Flush();
        }

    }
}
