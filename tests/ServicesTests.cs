/*
 * Checks the ServiceContainer and its helpers. The container keeps the same object, canvas and
 * event system across scene switches. The application agents exist once each and pass on engine
 * focus and pause messages. UnityMainThreadDispatcher holds work queued from another thread until
 * the main thread's next update runs it.
 */
using System.Threading;
using OBTAVEL;
using Play;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests
{
    [Collection("game")]
    public class ServicesTests : GameTest
    {
        [Fact]
        public void ContainerWithItsCanvasAndEventSystemOutlivesScenes()
        {
            GameObject container = ServiceContainer.gameObject;
            RectTransform canvas = ServiceContainer.canvas;
            SwitchTo(Scenes.Jam);
            SwitchTo(Scenes.main);
            Assert.Same(container, ServiceContainer.gameObject);
            Assert.Same(canvas, ServiceContainer.canvas);
            Assert.Same(container.transform, canvas.parent);
            // The container canvas uses the highest sorting order a short can hold.
            Assert.Equal(short.MaxValue, canvas.GetComponent<Canvas>().sortingOrder);
            Assert.True(container.GetComponentInChildren<StandaloneInputModule>().forceModuleActive);
        }

        [Fact]
        public void AgentsAreMadeOnFirstUseOnceAndRaiseTheirEvents()
        {
            bool? focus = null, pause = null;
            ApplicationFocusAgent.Event += f => focus = f;
            ApplicationPauseAgent.Event += p => pause = p;
            ServiceContainer.AddComponent<ApplicationPauseAgent>();
            Host.Wait(0.1f);
            // Exactly one agent of each kind sits on the container.
            Assert.Single(ServiceContainer.gameObject.GetComponents<ApplicationPauseAgent>());
            Assert.Single(ServiceContainer.gameObject.GetComponents<ApplicationFocusAgent>());
            // Broadcasts the engine messages so that each agent raises its event with the value it
            // received.
            Engine.SendToAll("OnApplicationFocus", false);
            Engine.SendToAll("OnApplicationPause", true);
            Assert.False(focus);
            Assert.True(pause);
        }

        [Fact]
        public void DispatcherRunsWorkFromOtherThreadsOnTheMainThread()
        {
            int main = Thread.CurrentThread.ManagedThreadId, ranOn = 0;
            Thread other = new Thread(() => UnityMainThreadDispatcher.Enqueue(() => ranOn = Thread.CurrentThread.ManagedThreadId));
            other.Start();
            other.Join();
            // Queued work has not run by the time the other thread has finished.
            Assert.Equal(0, ranOn);
            Host.Wait(0.1f);
            // After a frame it has run on the thread that runs the test.
            Assert.Equal(main, ranOn);
        }
    }
}
