/*
 * Parses a JSON answer string and keeps its money_recieved value as a double.
 */
using SimpleJSON;

namespace Com.Drasara.DwarfRush.Model.VkPlatform {
    public class VKPlatformAnswer {
        public readonly double moneyRecieved;

        public VKPlatformAnswer(string answer)
        {
            JSONNode answerNode = JSONNode.Parse(answer);

            moneyRecieved = answerNode["money_recieved"].AsDouble;
        }
    }
}
