/*
 * Provides a LINQ to SQL DataContext that also serves as the IRepositoryContext, and every
 * constructor ends in ResetContext to fix its read-only mode. Without a flag the context is
 * read-only, so object tracking is off: entities can be queried but changes are not tracked for
 * submission. A writable context turns on tracking and deferred loading.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Reflection;

namespace RenneDor.Ezsocio.Core.Repository
{
    /// <summary>
    /// 操作上下文类,参数为空用于只读
    /// </summary>
    public class RepositoryContext : DataContext, IRepositoryContext
    {
        #region 构造函数

        /// <summary>
        /// 用于只读上下文类
        /// </summary>
        public RepositoryContext()
            : base(Utils.DatabaseConnectionString)
        {
            ResetContext(true);
        }

        public RepositoryContext(IDbConnection connection)
            : this(connection, true)
        {
        }

        public RepositoryContext(IDbConnection connection, bool isReadOnly)
            : base(connection)
        {
            ResetContext(isReadOnly);
        }

        public RepositoryContext(string fileOrServerOrConnection)
            : this(fileOrServerOrConnection, true)
        {
        }

        public RepositoryContext(string fileOrServerOrConnection, bool isReadOnly)
            : base(fileOrServerOrConnection)
        {
            ResetContext(isReadOnly);
        }

        #endregion

        #region  属性
        
        private bool _isReadOnly = true;
        /// <summary>
        /// 是否只读
        /// </summary>
        public bool IsReadOnly { get { return _isReadOnly; } }
        #endregion


        /// <summary>
        /// Must run before any query executes, because DataContext rejects changes to
        /// ObjectTrackingEnabled after the first query.
        /// </summary>
        internal void ResetContext(bool isReadOnly)
        {
            _isReadOnly = isReadOnly;
            ObjectTrackingEnabled = !_isReadOnly;
            // Deferred loading is switched on only for writable contexts; a read-only context
            // leaves it at its current value.
            if (!isReadOnly) DeferredLoadingEnabled = !isReadOnly;
        }

        #region  操作上下文

        #region SQL Server Code

        /// <summary>
        /// 创建一个ID
        /// </summary>
        /// <returns></returns>
        [Function(Name = "NEWID", IsComposable = true)]
        public Guid NEWID()
        {
            // IsComposable lets LINQ translate a call inside a query into SQL NEWID(); a direct
            // call runs the function through ExecuteMethodCall.
            return (Guid)(this.ExecuteMethodCall(this, (MethodInfo)MethodInfo.GetCurrentMethod()).ReturnValue);
        }

        #endregion

        #endregion

        Table<TEntity> IRepositoryContext.GetTable<TEntity>()
        {
            return this.GetTable<TEntity>();
        }
    }
}
