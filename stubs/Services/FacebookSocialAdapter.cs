// Stand-in for the sign-in SDK: login signs in the local user and answers a moment later through the event system.
using System;

namespace Ixberex
{
    public class FacebookSocialAdapter : TSingleton<FacebookSocialAdapter>
    {
        private const float ANSWER_DELAY = 0.5f;

        private bool m_IsLoggedIn;
        private SocialUserInfo m_SelfUserInfo;

        public bool isLoggedIn
        {
            get { return m_IsLoggedIn; }
        }

        /// <summary>Null until logged in.</summary>
        public SocialUserInfo selfUserInfo
        {
            get { return m_SelfUserInfo; }
        }

        public void Init()
        {
            Console.WriteLine("[sign-in] init");
        }

        /// <summary>
        /// Signs in the local user (Environment.UserName); after 0.5 s sends SDKEventID.OnFBLoginEvent with true.
        /// </summary>
        public void PromptForLogin()
        {
            Console.WriteLine("[sign-in] login");
            Timer.S.Post2Scale(id =>
            {
                string user = Environment.UserName;
                m_SelfUserInfo = new SocialUserInfo(user);
                m_IsLoggedIn = true;
                Console.WriteLine("[sign-in] logged in as " + user);
                EventSystem.S.Send(SDKEventID.OnFBLoginEvent, true);
            }, ANSWER_DELAY);
        }

        /// <summary>After 0.5 s sends SDKEventID.OnFBRefreshPlayerInfoEvent.</summary>
        public void RefreshSelfPlayerInfo()
        {
            Timer.S.Post2Scale(id => EventSystem.S.Send(SDKEventID.OnFBRefreshPlayerInfoEvent), ANSWER_DELAY);
        }
    }
}
