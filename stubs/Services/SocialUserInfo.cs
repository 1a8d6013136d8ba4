// Stand-in for the sign-in SDK's user record.
namespace Ixberex
{
    public class SocialUserInfo
    {
        public string userId;
        public string userName;

        public SocialUserInfo(string userId, string userName)
        {
            this.userId = userId;
            this.userName = userName;
        }
    }
}
