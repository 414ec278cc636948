using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Configuration;
using System.Reflection;
using System.Runtime.CompilerServices;


using RenneDor.Ezsocio.Core.Common;
using RenneDor.Ezsocio.Core.DataEntity;

namespace RenneDor.Ezsocio.Core.Repository
{
    /// <summary>
    /// The base class of the repository.
    /// </summary>
    public abstract class RepositoryBase
    {
        #region Class StoredProcedureArgument

        /// <summary>
        /// An argument object is designed for executing stored procedure.
        /// </summary>
        protected class StoredProcedureArgument
        {
            private string _name;
            private object _value;

            /// <summary>
            /// Gets or sets the name of the argument.
            /// </summary>
            public string Name
            {
                get { return this._name; }
                set { this._name = value; }
            }

            /// <summary>
            /// Gets or sets the value of the argument.
            /// </summary>
            public object Value
            {
                get { return this._value; }
                set { this._value = value; }
            }

            /// <summary>
            /// Initializes a new instance of <see cref="StoredProcedureArgument"></see> using the specified name and value.
            /// </summary>
            /// <param name="name"></param>
            /// <param name="value"></param>
            public StoredProcedureArgument(string name, object value)
            {
                this.Name = name;
                this.Value = value;
            }
        }

        #endregion

        #region Fields - Instance level

        private EventHandler<SavedEventArgs> _afterSaved = null;
        private EventHandler<SavedEventArgs> _beforeSaved = null;
        private EventHandler<FailedEventArgs> _saveFailed = null;

        private RepositoryContext _context;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="RepositoryBase"></see>.
        /// </summary>
        protected RepositoryBase()
            : this(RepositoryBase.DefaultConnectionString, true)
        { }

        /// <summary>
        /// Initializes a new instance of <see cref="RepositoryBase"></see> 
        /// using the specified connection string and readable or updateable mode.
        /// </summary>
        /// <param name="fileOrServerOrConnection"></param>
        /// <param name="isReadOnly"></param>
        protected RepositoryBase(string fileOrServerOrConnection, bool isReadOnly)
            : this(new RepositoryContext(fileOrServerOrConnection, isReadOnly))
        { }

        /// <summary>
        /// Initializes a new instance of <see cref="RepositoryBase"></see> 
        /// using the specified connection and readable or updateable mode.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="isReadOnly"></param>
        protected RepositoryBase(IDbConnection connection, bool isReadOnly)
            : this(new RepositoryContext(connection, isReadOnly))
        { }

        protected RepositoryBase(RepositoryContext context)
        {
            this.DataContext = context;
        }

        #endregion

        #region Properties - Instance level

        /// <summary>
        /// Gets a wrapper object around a LINQ to SQL DataContext object.
        /// </summary>
        private RepositoryContext DataContext
        {
            get { return _context; }
            set { _context = value; }
        }

        /// <summary>
        /// Gets the <see cref="IRepositoryContext"></see> object.
        /// </summary>
        protected IRepositoryContext Context
        {
            get { return this.DataContext; }
        }

        /// <summary>
        /// Gets a value indicates whether it is a readable or updateable repository.
        /// </summary>
        public bool IsReadOnly
        {
            get { return this.Context.IsReadOnly; }
            set { this.DataContext.ResetContext(value); }
        }

        #endregion

        #region Methods - Static

        /// <summary>
        /// Gets the repository's connection name added in the application's configuration file.
        /// </summary>
        /// <returns></returns>
        protected static string GetRepositoryConnectionName()
        {
            string result = ConfigurationManager.AppSettings["RepositoryConnectionName"];
            if (string.IsNullOrEmpty(result))
            {
                const string message = "The applicationsetting key 'RepositoryConnectionName' is not set.";
                throw new InvalidOperationException(message);
            }

            return result;
        }

        /// <summary>
        /// Gets the connection string of the repository.
        /// </summary>
        protected static string DefaultConnectionString
        {
            get
            {
                //默认读取App.config中的RepositoryConnection
                return ConfigurationManager.ConnectionStrings[RepositoryBase.GetRepositoryConnectionName()].ConnectionString;
            }
        }

        #endregion

        #region Methods - Instance level

        /// <summary>
        /// Gets an entity using the specified Lambda expression.
        /// </summary>
        /// <typeparam name="TEntity">The type of entity.</typeparam>
        /// <param name="queryFunc">A Lambda expression.</param>
        /// <returns></returns>
        protected virtual TEntity GetEntity<TEntity>(Expression<Func<TEntity, bool>> queryFunc) where TEntity : class
        {
            Debug.Assert(queryFunc != null, "expression passed in is null");

            var query = from entity in DataContext.GetTable<TEntity>() select entity;
            query = query.Where(queryFunc);
            return query.FirstOrDefault();
        }

        /// <summary>
        /// Gets all representations of the entities using a Lambda expression.
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="queryFunc"></param>
        /// <returns></returns>
        protected virtual IQueryable<TEntity> GetEntities<TEntity>(Expression<Func<TEntity, bool>> queryFunc) where TEntity : class
        {
            Debug.Assert(queryFunc != null, "expression passed in is null");

            var query = from entity in Context.GetTable<TEntity>() select entity;
            query = query.Where(queryFunc);
            return query;
        }

        /// <summary>
        /// Gets all representations of the entities of the repository using LINQ.
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <returns></returns>
        protected virtual IQueryable<TEntity> GetEntities<TEntity>() where TEntity : class
        {
            var query = from entity in Context.GetTable<TEntity>() select entity;
            return query;
        }

        /// <summary>
        /// Gets the meta information for the specified row type.
        /// </summary>
        /// <param name="rowType"></param>
        /// <returns></returns>
        protected MetaTable GetMetaTable(Type rowType)
        {
            return DataContext.Mapping.GetTable(rowType);
        }

        /// <summary>
        /// Deletes the entity using the specified Lambda expression.
        /// </summary>
        /// <typeparam name="TEntity">The type of entity.</typeparam>
        /// <param name="fieldExpression">A Lambda expression.</param>
        /// <param name="value"></param>
        protected void DeleteEntity<TEntity>(Expression<Func<TEntity, object>> fieldExpression, object value)
            where TEntity : class
        {
            MemberExpression memberExpression = null;
            if (fieldExpression != null)
            {
                // for reference type
                if (fieldExpression.Body is MemberExpression)
                {
                    memberExpression = (MemberExpression)fieldExpression.Body;
                }
                else if (fieldExpression.Body is UnaryExpression//convert type
                    && (((UnaryExpression)fieldExpression.Body).Operand is MemberExpression))//for value type
                {
                    memberExpression = ((UnaryExpression)fieldExpression.Body).Operand as MemberExpression;
                }
            }

            if (memberExpression == null)
                throw new NotSupportedException("The given expression is not supported.");

            var name = GetMetaTable(typeof(TEntity)).RowType.GetDataMember(memberExpression.Member).MappedName;
            DeleteEntity(typeof(TEntity), new List<KeyValuePair<string, object>>
                                              {
                                                  new KeyValuePair<string, object>(name, value)
                                              });
        }

        /// <summary>
        /// Deltes the entity using the specified criterias.
        /// </summary>
        /// <param name="entityType">The type of the entity.</param>
        /// <param name="criterias">A KVP list stand for all the criterias.</param>
        protected void DeleteEntity(Type entityType, List<KeyValuePair<string, object>> criterias)
        {
            if (criterias == null || criterias.Count == 0)
                throw new ArgumentException("Some criterias must be set.", "criterias");

            var parameters = new List<object>();
            var table = GetMetaTable(entityType);
            var deleteStatment = GetDeleteStatment(table);
            int i = 0;
            foreach (var criteria in criterias)
            {
                if (i > 0)
                {
                    deleteStatment += " AND ";
                }

                if (criteria.Value is System.Collections.IEnumerable && !(criteria.Value is string))
                {
                    string strKeyValues = string.Empty;
                    deleteStatment += " " + criteria.Key + " in (";
                    foreach(object oKeyValue in (System.Collections.IEnumerable)(criteria.Value))
                    {
                        if (strKeyValues.Length > 0) strKeyValues += ",";
                        strKeyValues += GetParamTag(i);
                        parameters.Add(oKeyValue);
                        i++;
                    }
                    if (string.IsNullOrEmpty(strKeyValues))
                        throw new ArgumentOutOfRangeException("criterias", criteria,
                            string.Format("The criteria {0} has value as an IEnumerable which contains no elements. This is not supported", criteria.Key));
                    deleteStatment += strKeyValues + ")";
                }
                else
                {
                    deleteStatment += string.Format(" {0} = {{{1}}}", criteria.Key, i);
                    parameters.Add(criteria.Value);
                    ++i;
                }
            }

            DataContext.ExecuteCommand(deleteStatment, parameters.ToArray());
        }

        /// <summary>
        /// Delete the entity from the database by its primary keys.
        /// </summary>
        /// <param name="entity"></param>
        protected void DeleteEntity(Entity entity)
        {
            var type = entity.GetType();
            var table = GetMetaTable(type);

            // get values of the primary keys.
            var parameters = new List<object>();

            var primaryKeys = (from dm in table.RowType.PersistentDataMembers where dm.IsPrimaryKey == true select dm)
                            .ToList();

            if (primaryKeys.Count == 0)
                throw new NotSupportedException("This method only support entities with primary keys.");

            var deleteStatment = GetDeleteStatment(table);
            foreach (var dm in primaryKeys)
            {
                if (parameters.Count != 0)
                {
                    deleteStatment += " AND ";
                }

                var value = type.GetProperty(dm.Name).GetValue(entity, null);
                deleteStatment += GetEqualStatment(dm.MappedName, parameters.Count);
                parameters.Add(value);
            }

            this.DataContext.ExecuteCommand(deleteStatment, parameters.ToArray());
        }
        /// <summary>
        /// 根据表中有无IsDeleted字段(判断逻辑删除有无在子类的正确实现过)判定是否采用逻辑删除
        /// </summary>
        private static string GetDeleteStatment(MetaTable table)
        { 
            var deleteMetadata = (from dm in table.RowType.PersistentDataMembers where dm.MappedName == "IsDeleted" select dm).SingleOrDefault();
            string deleteString;
            if (deleteMetadata == null) {
                deleteString = "DELETE " + table.TableName + " WHERE ";
            }else{
                deleteString = "UPDATE " + table.TableName + " SET IsDeleted=1 WHERE ";
            }
            return deleteString;    
        }
        private static string GetEqualStatment(string fieldName, int paramId)
        {
            return string.Format("{0} = {1}", fieldName, GetParamTag(paramId));
        }

        private static string GetParamTag(int paramId)
        {
            return  "{" + paramId + "}";
        }

        /// <summary>
        /// Updates an entity.
        /// </summary>
        /// <param name="entity"></param>
        protected void UpdateEntity(Entity entity)
        {
            var changes = entity.GetChanges();
            if (changes == null || changes.Count <= 0)
                return;

            if (entity.IsAlreadySaved())
                throw new InvalidOperationException("An instance of an entity can only be used to save data once.");

            var type = entity.GetType();
            var table = GetMetaTable(type);
            var dataMembers = table.RowType.PersistentDataMembers;

            var primaryKeys = (from dm in dataMembers where dm.IsPrimaryKey == true select dm)
                                .ToList();

            if (primaryKeys.Count == 0)
                throw new NotSupportedException("This method only supports entities with primary keys.");

            var parameters = new List<object>();

            var sbUpdate = new StringBuilder();
            foreach (var change in changes)
            {
                var member = (from m in dataMembers where m.Name == change.Key && !m.IsAssociation select m).SingleOrDefault();
                if (member == null)
                {
                    continue;// skip filter members which are not in the entity
                }

                if (sbUpdate.Length != 0) sbUpdate.Append(", ");

                if (change.Value != null)
                {
                    sbUpdate.Append(member.MappedName + " = {" + parameters.Count + "}");
                    parameters.Add(change.Value);
                }
                else
                {
                    sbUpdate.Append(member.MappedName + " = NULL");
                }
            }

            if (sbUpdate.Length == 0) return;

            sbUpdate.Insert(0, "UPDATE " + table.TableName + " SET ");
            sbUpdate.Append(" WHERE ");

            var first = true;
            foreach (var pk in primaryKeys)
            {
                if (!first)
                    sbUpdate.Append(" AND ");
                else
                    first = false;

                var value = type.GetProperty(pk.Name).GetValue(entity, null);
                sbUpdate.Append(GetEqualStatment(pk.MappedName, parameters.Count));
                parameters.Add(value);
            }

            entity.MarkEntitySaved();

            try
            {
                DataContext.ExecuteCommand(sbUpdate.ToString(), parameters.ToArray());
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// Inserts an entity.
        /// </summary>
        /// <param name="entity"></param>
        protected void InsertEntity(Entity entity)
        {
            if (entity == null)
                throw new ArgumentException("The database entity can not be null.");

            var type = entity.GetType();
            var table = GetMetaTable(type);
            //有identity字段
            var identityMember = table.RowType.DBGeneratedIdentityMember;
            //存储参数
            var parameters = new List<object>();

            var insertCommand = new StringBuilder();
            var paramReferences = new StringBuilder();
            insertCommand.Append("INSERT INTO " + table.TableName + " (");
           
            //额外判断非空
            foreach (var dm in table.RowType.PersistentDataMembers)
            {
                if (!(dm.IsAssociation || dm.IsDbGenerated))    //DB generated member maybe modified, should not use it.
                {   
                    var value = type.GetProperty(dm.Name).GetValue(entity, null);
                    if (value != null)  //only assign value when it is not null.
                    {
                        if (parameters.Count != 0)
                        {
                            insertCommand.Append(", ");
                            paramReferences.Append(", ");
                        }

                        insertCommand.Append(dm.MappedName);
                        paramReferences.Append("{" + parameters.Count + "}");
                        parameters.Add(value);
                    }
                }
            }

            insertCommand.Append(") Values (");
            insertCommand.Append(paramReferences.ToString());
            insertCommand.Append(");");
            if (identityMember != null)
            {
                insertCommand.AppendFormat("SELECT * From {1} Where {0} = (CONVERT(Int,SCOPE_IDENTITY())) ", identityMember.MappedName, table.TableName);
                object saved = DataContext.ExecuteQuery(type, insertCommand.ToString(), parameters.ToArray()).Cast<object>().First();
                object target = entity;
                identityMember.StorageAccessor.SetBoxedValue(ref target, identityMember.StorageAccessor.GetBoxedValue(saved));
            }
            else
            {
                DataContext.ExecuteCommand(insertCommand.ToString(), parameters.ToArray());
            }
        }

        #region Methods - execute stored procedure

        /// <summary>
        /// Execute a stored procedure and fetch the result
        /// </summary>
        /// <typeparam name="TEntity">The result type</typeparam>
        /// <param name="storedProcedure">The name of stored procedure</param>
        /// <param name="arguments">The argument of stored procedure</param>
        /// <returns>The result</returns>
        protected IEnumerable<TEntity> ExecuteStoredProcedure<TEntity>(string storedProcedure,
            params StoredProcedureArgument[] arguments)
            where TEntity : Entity
        {
            Debug.Assert(!string.IsNullOrEmpty(storedProcedure), "procedure name was not found");

            if (arguments == null || arguments.Length == 0)
            {
                return DataContext.ExecuteQuery<TEntity>(storedProcedure);
            }
            else
            {
                var sqlBuilder = RepositoryBase.BuildSql(storedProcedure, arguments);

                var parameterValues = arguments.Select(argument => argument.Value).ToArray();

                return DataContext.ExecuteQuery<TEntity>(sqlBuilder.ToString(),
                    parameterValues);
            }
        }

        /// <summary>
        /// Execute a stored procedure and fetch the result
        /// </summary>
        /// <param name="storedProcedure">The name of stored procedure</param>
        /// <param name="arguments">The argument of stored procedure</param>
        protected void ExecuteStoredProcedure(string storedProcedure, params StoredProcedureArgument[] arguments)
        {
            Debug.Assert(!string.IsNullOrEmpty(storedProcedure), "procedure name was not found");

            if (arguments == null || arguments.Length == 0)
            {
                DataContext.ExecuteCommand(storedProcedure);
            }
            else
            {
                var sqlBuilder = RepositoryBase.BuildSql(storedProcedure, arguments);
                var parameterValues = arguments.Select(argument => argument.Value).ToArray();
                DataContext.ExecuteCommand(sqlBuilder.ToString(), parameterValues);
            }
        }

        /// <summary>
        /// Convert the stored procedure call to the sql statement
        /// </summary>
        /// <param name="storedProcedure">The name of stored procedure</param>
        /// <param name="arguments">The argument of stored procedure</param>
        private static StringBuilder BuildSql(string storedProcedure, IEnumerable<StoredProcedureArgument> arguments)
        {
            var sqlBuilder = new StringBuilder();
            sqlBuilder.Append("Exec ");
            sqlBuilder.Append(storedProcedure);
            sqlBuilder.Append(" ");
            int index = 0;
            foreach (StoredProcedureArgument argument in arguments)
            {
                if (index != 0)
                {
                    sqlBuilder.Append(", ");
                }
                sqlBuilder.Append(argument.Name + " = {" + index + "}");
                index++;
            }
            return sqlBuilder;
        }

        #endregion

        #region Methods - Obsolete

        protected static bool IsValueDefined(DateTime? value)
        {
            return value != null
                && value != DateTime.MinValue
                && value != DateTime.MaxValue;
        }
        #endregion

        #endregion

        #region Events
        /// <summary>
        /// Occurs after entity saved.
        /// </summary>
        public event EventHandler<SavedEventArgs> AfterSaved
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this._afterSaved += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _afterSaved -= value; }
        }

        /// <summary>
        /// Occurs before entity saved.
        /// </summary>
        public event EventHandler<SavedEventArgs> BeforeSaved
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this._beforeSaved += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this._beforeSaved -= value; }
        }

        /// <summary>
        /// Occurs when an error occured on saving an entity.
        /// </summary>
        public event EventHandler<FailedEventArgs> SaveFailed
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this._saveFailed += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this._saveFailed -= value; }
        }

        /// <summary>
        /// Triggers when an entity saved into database.
        /// </summary>
        protected virtual void OnAfterSaved(object sender, SaveAction action)
        {
            EventHandler<SavedEventArgs> handler = this._afterSaved;
            if (handler != null)
            {
                handler(sender, new SavedEventArgs(sender, action));
            }
        }

        /// <summary>
        /// Triggers before an entity saved into database.
        /// </summary>
        protected virtual void OnBeforeSaved(object sender, SaveAction action)
        {
            EventHandler<SavedEventArgs> handler = this._beforeSaved;
            if (handler != null)
            {
                handler(sender, new SavedEventArgs(sender, action));
            }
        }

        /// <summary>
        /// Triggers when an error occured on saving an entity.
        /// </summary>
        protected virtual void OnSaveFailed(object sender, Exception exception)
        {
            EventHandler<FailedEventArgs> handler = this._saveFailed;
            if (handler != null)
            {
                handler(sender, new FailedEventArgs(sender, exception));
            }
        }
        #endregion
    }
}
