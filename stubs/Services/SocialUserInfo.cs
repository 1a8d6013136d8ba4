// Stand-in for the sign-in SDK's user record.
namespace Ixberex
{
    public class SocialUserInfo
    {
        public string userName;

        public SocialUserInfo(string userName)
        {
            this.userName = userName;
        }
    }
}
