/*
 * Base class for work that runs as a coroutine under an identifier, with a done flag and a
 * progress value. GetEnumerator runs the subclass's GetInstruction only once; any later
 * enumeration while prepared just waits for isDone, so SceneLoader and a BackgroundProcess can
 * share one load. Preload queues the object with SceneLoader, and LoadAsync runs it as a
 * BackgroundProcess.
 */
using System;
using System.Collections;

using UnityEngine;
using UnityEngine.SceneManagement;

namespace OBTAVEL
{
    public abstract class LoadableObject : IDisposable, ILoadable, IEnumerable
    {
        public string identifier { get; private set; }
        public bool isDone { get; private set; }
        /// <summary>
        /// Progress comes from an AsyncOperation that subclasses assign, and it reads 0 until one
        /// is set.
        /// </summary>
        public float progress { get { return load_operation != null ? load_operation.progress : 0f; } }
        
        protected bool isPrepared;
        protected AsyncOperation load_operation;

        public LoadableObject( string identifier )
        {
            this.identifier = identifier;
        }

        public LoadableObject Preload()
        {
            SceneLoader.AddLoadable( this );
            return this;
        }

        public BackgroundProcess LoadAsync()
        {
            return new BackgroundProcess( this ).Start();
        }
        
        
        protected abstract IEnumerator GetInstruction();
        
        public IEnumerator GetEnumerator()
        {
            // A second enumerator only waits for completion, and Dispose also ends the wait
            // because it sets isDone.
            if( isPrepared )
            {
                while( !isDone )
                {
                    yield return null;
                }
            }
            else
            {
                isDone = false;
                isPrepared = true;
                IEnumerator instruction = GetInstruction();
                // Each yielded value is passed up, so waits such as an AsyncOperation still reach
                // Unity's coroutine scheduler before isDone is set.
                while( instruction.MoveNext() )
                {
                    yield return instruction.Current;
                }
                isDone = true;
            }
        }

        /// <summary>
        /// Stops a running background process with this identifier and also removes it from
        /// SceneLoader's queue.
        /// </summary>
        public static void AbortLoad( string bundle_url )
        {
            BackgroundProcess.Abort( bundle_url );
            SceneLoader.RemoveLoadable( bundle_url );
        }
        
        /// <summary>
        /// Allows the next enumeration to run GetInstruction again; isDone keeps its value until
        /// then.
        /// </summary>
        public void SetAllowLoadAgain()
        {
            isPrepared = false;
        }

        public virtual void Dispose()
        {
            isDone = true;
        }
        
        protected bool IsActiveScene( Scenes scene )
        {
            // The Logo scene is matched by build index 0, while other scenes are matched by name.
            if( scene == Scenes.Logo )
            {
                return SceneManager.GetActiveScene().buildIndex == 0;
            }
            
            return SceneLoader.GetStringCurrentScene() == scene.ToString();
        }
    }

}
