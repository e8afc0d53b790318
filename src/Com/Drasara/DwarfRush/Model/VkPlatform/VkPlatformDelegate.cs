/*
 * The signature of AnswerComeEvent handlers, each of which receives one platform answer.
 */
namespace Com.Drasara.DwarfRush.Model.VkPlatform {
    public delegate void VkPlatformDelegate(VKPlatformAnswer answer);
}
