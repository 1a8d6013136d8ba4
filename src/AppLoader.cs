/*
 * Reads TMonoSingleton<ApplicationMgr>.S on Awake and logs its type name, then destroys its own
 * GameObject in Start.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class AppLoader : MonoBehaviour
    {
        void Awake()
        {
            Log.i("Init[{0}]", TMonoSingleton<ApplicationMgr>.S.GetType().Name);
        }

        void Start()
        {
            GameObject.Destroy(gameObject);
        }
    }
}
