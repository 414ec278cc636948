using System.Collections.Generic;
using System.ComponentModel;

namespace RenneDor.Ezsocio.Core.DataEntity
{
    /// <summary>
    /// 映射实体基类：记录实体创建后被修改的成员，供仓库只更新这些成员
    /// </summary>
    public abstract class Entity
    {
        private readonly Dictionary<string, object> changes = new Dictionary<string, object>();
        private bool isSaved;

        /// <summary>
        /// A mapped entity reports a member set through INotifyPropertyChanged, as the LINQ to SQL
        /// entity classes do; the member's new value is recorded under its name.
        /// </summary>
        protected Entity()
        {
            var notifier = this as INotifyPropertyChanged;
            if (notifier != null)
            {
                notifier.PropertyChanged += (sender, e) =>
                    changes[e.PropertyName] = GetType().GetProperty(e.PropertyName).GetValue(this, null);
            }
        }

        public Dictionary<string, object> GetChanges()
        {
            return changes;
        }

        public bool IsAlreadySaved()
        {
            return isSaved;
        }

        public void MarkEntitySaved()
        {
            isSaved = true;
        }
    }
}
