/*
 * Holds the VK reward and sharing settings read from a JSON object and writes them back out with
 * ToJSON. ToJSON uses the same keys the constructor reads, so reading and then writing keeps the
 * data. Other group ids are copied into a private array and exposed only for enumeration.
 */
using System.Collections.Generic;
using System.Globalization;
using SimpleJSON;

namespace Com.Drasara.DwarfRush.Model.VkPlatform {
    public class VkPlatformBaseParams {
        public readonly double moneyForConnect;
        public readonly double moneyForInvite;
        public readonly double moneyForJoinGameGroup;
        public readonly double moneyForShareOnWall;
        public readonly string shareLinkPhoto;
        public readonly string messageShareOnWall;
        public readonly string gameGroupId;
        private string[] otherGroups;

        /// <summary>
        /// Reads each field by its snake_case key; the fields are readonly, so the values are fixed
        /// once the object is built.
        /// </summary>
        public VkPlatformBaseParams(JSONNode paramsNode)
        {
            moneyForConnect = paramsNode["money_connect"].AsDouble;
            moneyForInvite = paramsNode["money_invite"].AsDouble;
            moneyForJoinGameGroup = paramsNode["money_join_game_group"].AsDouble;
            moneyForShareOnWall = paramsNode["money_share_on_wall"].AsDouble;
            shareLinkPhoto = paramsNode["share_link_photo"].Value;
            messageShareOnWall = paramsNode["message_share_on_wall"].Value;
            gameGroupId = paramsNode["game_group_id"].Value;

            JSONNode otherGroupsNode = paramsNode["other_groups"];

            // The array is sized from the node's count, so an other_groups list of three entries
            // gives three ids, copied in order.
            otherGroups = new string[otherGroupsNode.Count];

            for (int i = 0; i < otherGroups.Length; i++) {
                otherGroups[i] = otherGroupsNode[i].Value;
            }
        }

        public IEnumerable<string> OtherGroups {
            get {
                return otherGroups;
            }
        }

        /// <summary>
        /// Builds a new JSONClass on each call; numbers go in as strings, text fields as given, and
        /// other_groups as a JSON array in the stored order.
        /// </summary>
        public JSONNode ToJSON()
        {
            JSONClass result = new JSONClass();

            // Numbers are written in the invariant culture, with a point, whatever the device's culture.
            result.Add("money_connect", new JSONData(moneyForConnect.ToString(CultureInfo.InvariantCulture)));
            result.Add("money_invite", new JSONData(moneyForInvite.ToString(CultureInfo.InvariantCulture)));
            result.Add("money_join_game_group", new JSONData(moneyForJoinGameGroup.ToString(CultureInfo.InvariantCulture)));
            result.Add("money_share_on_wall", new JSONData(moneyForShareOnWall.ToString(CultureInfo.InvariantCulture)));
            result.Add("message_share_on_wall", new JSONData(messageShareOnWall));
            result.Add("share_link_photo", new JSONData(shareLinkPhoto));
            result.Add("game_group_id", new JSONData(gameGroupId));

            JSONArray otherGroupsNode = new JSONArray();

            for (int i = 0; i < otherGroups.Length; i++) {
                otherGroupsNode.Add(new JSONData(otherGroups[i]));
            }

            result.Add("other_groups", otherGroupsNode);

            return result;
        }
    }
}
