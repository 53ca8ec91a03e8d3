/*
 * Republishes Unity's OnApplicationFocus as a static event. Adding a handler first makes sure the
 * singleton agent component exists on the ServiceContainer so the callback is received, and each
 * handler is passed the focus flag.
 */
using System;
namespace OBTAVEL
{
    public class ApplicationFocusAgent : AgentObject<ApplicationFocusAgent>
    {
        private static Action<bool> applicationFocus;

        public static event Action<bool> Event
        {
            add
            {
                CheckAgent();
                applicationFocus += value;
            }
            remove { applicationFocus -= value; }
        }

        private void OnApplicationFocus( bool focus )
        {
            if( applicationFocus != null )
            {
                applicationFocus( focus );
            }
        }
    }
}
