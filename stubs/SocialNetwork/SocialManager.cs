// Stand-in for the social network, which can't be had here: an avatar request is answered on the
// next frame, as a network would, with a blank placeholder texture and the user's data.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SocialNetwork
{
    public class SocialManager : MonoBehaviour
    {
        private const int AVATAR_SIZE = 50;

        public static SocialManager instance;

        private readonly List<KeyValuePair<SocialData, Action<Texture, object>>> mRequests = new List<KeyValuePair<SocialData, Action<Texture, object>>>();

        private void Awake()
        {
            instance = this;
        }

        private void Update()
        {
            KeyValuePair<SocialData, Action<Texture, object>>[] requests = mRequests.ToArray();
            mRequests.Clear();
            foreach (KeyValuePair<SocialData, Action<Texture, object>> request in requests)
            {
                request.Value(new Texture2D(AVATAR_SIZE, AVATAR_SIZE), request.Key);
            }
        }

        public void GetAvatarForSocialData(SocialData data, Action<Texture, object> callback)
        {
            mRequests.Add(new KeyValuePair<SocialData, Action<Texture, object>>(data, callback));
        }
    }
}
