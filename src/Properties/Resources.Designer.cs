using System.Resources;

namespace CommonClass.Properties
{
    /// <summary>
    /// Resources.resx の文字列を読み込むクラス
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        /// <summary>
        /// このクラスで使用する ResourceManager
        /// </summary>
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("CommonClass.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// ブロードキャストアドレスの説明文
        /// </summary>
        internal static string GLN_Broadcast
        {
            get { return ResourceManager.GetString("GLN_Broadcast"); }
        }

        /// <summary>
        /// ネットワークアドレスの説明文
        /// </summary>
        internal static string GLN_Network
        {
            get { return ResourceManager.GetString("GLN_Network"); }
        }
    }
}
