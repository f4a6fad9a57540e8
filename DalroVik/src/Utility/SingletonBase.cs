/*
 * Holds one lazily created SingletonBase, built under a lock with double-checked locking.
 */
namespace Utility {
    /// シングルトンクラスのベース。
    public class SingletonBase {
        #region CSharp only
        protected SingletonBase() { }
        protected static SingletonBase instance = null;
        protected static object lockForSingleton = new object();
        public static SingletonBase Instance {
            get {
                //※ ダブルチェックロッキングについて:
                // ダブルチェックロッキングは、C#には本来適用できない
                // が、.NET Framework 2.0以降はC#でも、メモリバリアでvolatileを置かなくとも問題なく機能する。
                // http://msdn.microsoft.com/ja-jp/library/2wxzfac7.aspx の[このサフィックスはどのような場合に必要ですか？]の項
                // http://blogs.msdn.com/b/ericlippert/archive/2011/09/22/fun-with-type-initializers-redux.aspx
                if (instance == null) {
                    lock (lockForSingleton) {
                        // Checked again inside the lock because another thread may have created
                        // the instance between the first check and the lock being acquired.
                        if (instance == null) {
                            // Always constructs a SingletonBase itself, never a derived type.
                            instance = new SingletonBase();
                        }
                    }
                }
                return instance;
            }
        }
        #endregion
    }
}
