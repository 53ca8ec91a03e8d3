/*
 * Generic per-type singleton base for MonoBehaviours: the first instance to run Awake stores
 * itself in the static agent field, and any later instance removes its own component. The
 * CheckAgent variants create the instance on demand, either by adding the component to the
 * ServiceContainer object or by instantiating a Resources prefab under the container or its
 * service canvas. In the prefab case, the prefab's own Awake is what registers the agent.
 */
using UnityEngine;

namespace OBTAVEL
{
	public abstract class AgentObject<T> : MonoBehaviour where T : AgentObject<T>
	{
	    /// <summary>
	    /// Static fields are separate for each closed generic type, so every subclass T has its own
	    /// agent.
	    /// </summary>
	    protected static T agent;

	    protected AgentObject()
	    {
	    }
	    protected void Awake()
	    {
			if(agent)
			{
				// Only this component is destroyed, not its GameObject.
				Destroy( this );
			}
			else
			{
				agent = (T)this;
			}
		}
		
        protected static void CheckAgent()
        {
            if( !agent )
            {
                ServiceContainer.AddComponent<T>();
            }
        }

        protected static bool CheckAgent( string prefab_path )
		{
			if(!agent)
			{
				GameObject go = Resources.Load<GameObject>( prefab_path );
				if( go )
				{
				    ServiceContainer.Instantiate( go );
				}else
					{
					    Debug.LogError(typeof(T).ToString() + ": Prefab not found to path " + prefab_path);
						return false;
					}
			}
			// Returns true when an agent already existed or the prefab was found and instantiated,
			// and false only when the prefab path did not load.
			return true;
		}

	    protected static bool CheckUIAgent( string prefab_path, bool add_beginning = false )
	    {
	        if( !agent )
	        {
	            GameObject go = Resources.Load<GameObject>( prefab_path );
	            if( go )
	            {
	                ServiceContainer.InstantiateUI( go, add_beginning );
	            }else
	                {
	                    Debug.LogError(typeof(T).ToString() + ": Prefab not found to path " + prefab_path);
	                    return false;
	                }
	        }
	        return true;
	    }
	}

}
