/*
 * Runs a LoadableObject as a coroutine and keeps a shared registry of running processes together
 * with a global progress indicator. Start skips work if another process has the same identifier;
 * otherwise it shows the indicator, registers itself and starts the coroutine. OnStop removes the
 * process and hides the indicator once the registry is empty. SetNecessaryAll and SetNecessaryFor
 * enrol the process with OffersManager so that a scene change passes its loadable to SceneLoader,
 * and ClearNecessaryAll withdraws it. The builder methods return this so calls can be chained.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;

namespace OBTAVEL
{
    public class BackgroundProcess : OffersManager.IOffer, IEnumerable
	{
        public readonly LoadableObject loadable;
        public Coroutine operation;
        
        /// <summary>
        /// null means not enrolled as an offer, an empty array means needed for every target scene,
        /// and otherwise only the listed scenes count.
        /// </summary>
        private Scenes[] necessary_for_scenes;

        public BackgroundProcess( LoadableObject loadable )
        {
            this.loadable = loadable;
        }

        public BackgroundProcess( IEnumerator instruction, string identifier )
        {
            this.loadable = new ProcessInstruction( instruction, identifier );
        }

        private static List<BackgroundProcess> processes = new List<BackgroundProcess>();

        bool OffersManager.IOffer.IsEmpty()
        {
            // The offer counts as empty once loading has finished or enrolment has been cleared.
            return loadable == null || loadable.isDone || necessary_for_scenes == null;
        }

        bool OffersManager.IOffer.TryShow( Scenes current_scene, Scenes target_scene )
        {
            // This method always returns false. Its only effect is to queue the loadable with
            // SceneLoader when the scene actually changes and the target scene matches the filter.
            if( necessary_for_scenes != null && current_scene != target_scene )
            {
                if( necessary_for_scenes.Length == 0 )
                {
                    SceneLoader.AddLoadable( loadable );
                }
                else
                {
                    for( int i = 0; i < necessary_for_scenes.Length; i++ )
                    {
                        if( necessary_for_scenes[i] == target_scene )
                        {
                            SceneLoader.AddLoadable( loadable );
                            break;
                        }
                    }
                }
            }

            return false;
        }

        public BackgroundProcess Start( bool load_indicator = true )
        {
            if( !loadable.isDone )
            {
                for( int i = 0; i < processes.Count; i++ )
                {
                    // For a duplicate identifier this object is returned without being started,
                    // and the indicator is left unchanged.
                    if( processes[ i ].loadable.identifier == loadable.identifier )
                    {
                        return this;
                    }
                }

                if( load_indicator )
                {
                    ProcessIndicator.Show();
                }

                processes.Add( this );
                operation = CoroutineHandler.Start( GetEnumerator() );
            }

            return this;
        }

        public BackgroundProcess SetNecessaryAll()
        {
            if( !loadable.isDone )
            {
                // Only the first enrolment registers with OffersManager, which avoids duplicate
                // offers; later calls just replace the scene filter.
                if( necessary_for_scenes == null )
                {
                    OffersManager.AddOffer( this );
                }
                necessary_for_scenes = new Scenes[ 0 ];
            }

            return this;
        }

        public BackgroundProcess SetNecessaryFor( Scenes[] necessary_for_scenes )
        {
            if( !loadable.isDone )
            {
                if( this.necessary_for_scenes == null )
                {
                    OffersManager.AddOffer( this );
                }
                this.necessary_for_scenes = necessary_for_scenes;
            }

            return this;
        }

        public BackgroundProcess ClearNecessaryAll()
        {
            if( !loadable.isDone )
            {
                OffersManager.RemoveOffer( this );
                necessary_for_scenes = null;
            }

            return this;
        }

	    /// <summary>
	    /// Stops the first running process with this identifier: it disposes the loadable, stops
	    /// its coroutine and removes it from the registry. An empty or null identifier does
	    /// nothing.
	    /// </summary>
	    public static void Abort( string identifier )
	    {
	        if( string.IsNullOrEmpty( identifier ) )
	        {
	            return;
	        }

	        for( int i = 0; i < processes.Count; i++ )
	        {
	            if( processes[i].loadable.identifier == identifier )
	            {
	                processes[ i ].loadable.Dispose();
	                CoroutineHandler.Stop( processes[ i ].operation );
	                processes[i].operation = null;
	                processes.RemoveAt( i );

	                if( processes.Count == 0 )
	                {
	                    ProcessIndicator.Hide();
	                }
	                return;
	            }
	        }
	    }

	    /// <summary>
	    /// Instance abort: disposes the loadable, stops the coroutine, then runs the same cleanup
	    /// as normal completion.
	    /// </summary>
	    public BackgroundProcess Abort()
        {
            loadable.Dispose();
            CoroutineHandler.Stop( operation );
            OnStop();
            return this;
        }

        public IEnumerator GetEnumerator()
        {
            // Unity runs a yielded IEnumerator as a nested coroutine, so OnStop runs only after
            // the loadable has finished.
            yield return loadable.GetEnumerator();
            OnStop();
        }

	    private void OnStop()
	    {
	        if (necessary_for_scenes != null)
	        {
                OffersManager.RemoveOffer(this);
            }
	        operation = null;
            processes.Remove( this );
            if( processes.Count == 0 )
            {
                ProcessIndicator.Hide();
            }
        }

        /// <summary>
        /// Wraps a raw IEnumerator so any coroutine can be tracked under an identifier; the wrapped
        /// enumerator is shared, not recreated.
        /// </summary>
        private class ProcessInstruction : LoadableObject
        {
            private IEnumerator instruction;
            
            public ProcessInstruction( IEnumerator instruction, string key ) : base( key )
            {
                this.instruction = instruction;
            }

            protected override IEnumerator GetInstruction()
            {
                return instruction;
            }
        }
    }
}
