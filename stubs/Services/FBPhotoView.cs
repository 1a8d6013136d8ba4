// Stand-in for the sign-in SDK's profile photo view: holds the user whose photo would be shown.
using UnityEngine;

namespace Ixberex
{
    public class FBPhotoView : MonoBehaviour
    {
        private SocialUserInfo m_UserBase;

        public SocialUserInfo userBase
        {
            get { return m_UserBase; }
            set { m_UserBase = value; }
        }
    }
}
