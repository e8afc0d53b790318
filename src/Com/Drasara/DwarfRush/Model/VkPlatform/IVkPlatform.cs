/*
 * Declares what callers use of the platform bridge: the answer event, sending base parameters, and
 * showing the platform.
 */
namespace Com.Drasara.DwarfRush.Model.VkPlatform {
    internal interface IVkPlatform {
        event VkPlatformDelegate AnswerComeEvent;

        void SetBaseParameters(VkPlatformBaseParams baseParams);

        void Show();
    }
}
