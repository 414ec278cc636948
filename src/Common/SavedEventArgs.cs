/*
 * Save-notification arguments: the affected object becomes the base Data payload, together with
 * the SaveAction that was performed on it.
 */
namespace RenneDor.Ezsocio.Core.Common
{
    public class SavedEventArgs : EventArgsBase
    {
        public SavedEventArgs(object data, SaveAction action)
            : base(data)
        {
            Action = action;
        }

        private SaveAction mAction;

        public SaveAction Action
        {
            get { return mAction; }
            set { mAction = value; }
        }
    }
}
