/*
 * ObservableCollection whose constructor registers a lock with WPF binding, so bindings can reach
 * the collection when it changes off the UI thread.
 */
using System.Collections.ObjectModel;

namespace Infrastructure.Extends
{
    public class ThreadSafeCollection<T> : ObservableCollection<T> {
        public ThreadSafeCollection() : base()
        {
            //开启多线程支持
            System.Windows.Data.BindingOperations.EnableCollectionSynchronization(this, __threadsafelock);
        }

        /// <summary>
        /// The lock is static, so every instance with the same T shares one lock object. Static
        /// initialization runs before the first constructor call, so it exists when the constructor
        /// registers it.
        /// </summary>
        private static object __threadsafelock = new object();
    }
}
