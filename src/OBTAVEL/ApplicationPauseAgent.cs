/*
 * Republishes Unity's OnApplicationPause as a static event. Adding a handler first makes sure the
 * singleton agent component exists on the ServiceContainer so the callback is received, and each
 * handler is passed the pause flag.
 */
using System;

namespace OBTAVEL
{
    public class ApplicationPauseAgent : AgentObject<ApplicationPauseAgent>
    {
        private static Action<bool> applicationPause;

        public static event Action<bool> Event
        {
            add
            {
                CheckAgent();
                applicationPause += value;
            }
            remove { applicationPause -= value; }
        }

        private void OnApplicationPause( bool pause )
        {
            if( applicationPause != null )
            {
                applicationPause( pause );
            }
        }
    }

}
