/*
 * Sets up the bridge on Awake. The subclass first creates its native side, which is then told
 * which object and method receive answers. Each answer string is wrapped in a VKPlatformAnswer and
 * raised as AnswerComeEvent.
 */
using UnityEngine;

namespace Com.Drasara.DwarfRush.Model.VkPlatform {
    /// <summary>
    /// A bridge to the VK platform: the platform answers by sending JSON text to this object's
    /// answer method.
    /// </summary>
    internal abstract class BaseVkPlatform : MonoBehaviour, IVkPlatform {
        private const string ANSWER_METHOD_NAME = "OnPlatformAnswer";

        public event VkPlatformDelegate AnswerComeEvent;

        private void Awake()
        {
            OnAwake();
            // The object's name is sent only once, here, so answers go to the name the object had
            // at Awake.
            SetUnityCallback(gameObject.name, ANSWER_METHOD_NAME);
        }

        public void SetBaseParameters(VkPlatformBaseParams baseParams)
        {
            // The parameters cross to the native side as JSON text.
            SendBaseParameters(baseParams.ToJSON().ToString());
        }

        private void OnPlatformAnswer(string answer)
        {
            // When nothing is subscribed, the answer is dropped.
            if (AnswerComeEvent != null) {
                AnswerComeEvent(new VKPlatformAnswer(answer));
            }
        }

        protected abstract void OnAwake();

        protected abstract void SetUnityCallback(string goName, string methodName);

        protected abstract void SendBaseParameters(string parameters);

        public abstract void Show();
    }
}
