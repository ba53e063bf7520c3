/*
 * Callbacks for objects that react to app focus, pause and quit.
 */
using UnityEngine;

namespace EasyMobile.Internal
{
    public interface IAppLifecycleHandler
    {
        void OnApplicationFocus(bool isFocus);

        void OnApplicationPause(bool isPaused);

        void OnApplicationQuit();
    }
}
