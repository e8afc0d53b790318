/*
 * Forwards each bridge call to a single Java object of the plug-in class, created when the
 * component wakes.
 */
using UnityEngine;

namespace Com.Drasara.DwarfRush.Model.VkPlatform {
    /// <summary>
    /// The bridge to the platform's Java plug-in.
    /// </summary>
    internal sealed class AndroidVkPlatform : BaseVkPlatform {
        private const string PLUGIN_CLASS_NAME = "vkplatform.VkPlatformPlugin";

        private AndroidJavaObject _plugin;

        protected override void OnAwake()
        {
            // Called from the base Awake before SetUnityCallback, so _plugin exists before its
            // first Call.
            _plugin = new AndroidJavaObject(PLUGIN_CLASS_NAME);
        }

        protected override void SetUnityCallback(string goName, string methodName)
        {
            _plugin.Call("setUnityCallback", goName, methodName);
        }

        protected override void SendBaseParameters(string parameters)
        {
            _plugin.Call("setBaseParameters", parameters);
        }

        public override void Show()
        {
            _plugin.Call("show");
        }
    }
}
