using UnityEngine;

namespace AdSettings.Extention
{
    /// <summary>
    /// 広告の標準id
    /// </summary>
    [System.Serializable]
    public class BaseAccountInfo
    {
        /// <summary>
        /// androidのアカウントID
        /// </summary>
        [SerializeField]
        protected string android;

        /// <summary>
        /// iosのアカウントID
        /// </summary>
        [SerializeField]
        protected string ios;

        /// <summary>
        /// AccountIDを返します
        /// </summary>
        /// <value>The get identifier.</value>
        public virtual string GetID
        {
            get
            {
                // Subclasses may override this.
#if UNITY_IOS
                return ios;
#else
                return android;
#endif
            }
        }
    }
}
