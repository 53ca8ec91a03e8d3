/*
 * Checks how the camera adapts: its orthographic size from the screen's aspect, CamSize's animated
 * moves and zooms, and which way BillboardConstraint turns an object. Screen size is shared by
 * every test, so the finally puts it back to 1920×1080 before the default size of 5 is checked.
 */
using CamProperties;
using PathologicalGames;
using Play;
using UnityEngine;
using Xunit;

namespace Tests
{
    [Collection("game")]
    public class CameraTests : GameTest
    {
        [Fact]
        public void CameraSizeFitsTheScreensAspect()
        {
            try
            {
                Screen.width = 1024;
                Screen.height = 768;
                Open("main");
                // 4:3 gives 5.714, 16:10 gives 5.556 and 16:9 gives 5.
                Assert.Equal(5.714f, Camera.main.orthographicSize, 3);
                Screen.width = 1280;
                Screen.height = 800;
                Open("main");
                Assert.Equal(5.556f, Camera.main.orthographicSize, 3);
            }
            finally
            {
                Screen.width = 1920;
                Screen.height = 1080;
            }
            Open("main");
            Assert.Equal(5, Camera.main.orthographicSize);
        }

        [Fact]
        public void CamPropertiesMovesAndZoomsTheCameraInEachForm()
        {
            Open("main");
            Transform cam = Camera.main.transform;
            // Start properties are taken before any move; each move then runs for about a second,
            // so each check waits 1.1 s.
            CamSize.CamStartProperties(Camera.main);
            // Moves only x, to 3; y stays 0 and z stays −10.
            CamSize.CamProperties(3, Pos.X, 1);
            Host.Wait(1.1f);
            Assert.Equal(new Vector3(3, 0, -10), cam.position);

            CamSize.CamProperties(1f, 2f, 3f);
            Host.Wait(1.1f);
            Assert.Equal(new Vector3(1, 2, -10), cam.position);
            Assert.Equal(3, Camera.main.orthographicSize, 3);

            // With these arguments the camera is still at (1, 2) after 0.5 s and has reached (−2,
            // −1) by 2.1 s.
            CamSize.CamProperties(-2, -1, 1, false, 1f);
            Host.Wait(0.5f);
            Assert.Equal(new Vector3(1, 2, -10), cam.position);
            Host.Wait(1.6f);
            Assert.Equal(new Vector3(-2, -1, -10), cam.position);

            // The generic form zooms to 4 within 0.6 s; CameraTests_Marker serves only as its type
            // argument.
            CamSize.CamProperties<CameraTests_Marker>(4, 0.5f);
            Host.Wait(0.6f);
            Assert.Equal(4, Camera.main.orthographicSize, 3);
        }

        [Fact]
        public void BillboardFacesTheCameraThatSeesIt()
        {
            Open("main");
            GameObject board = new GameObject("billboard");
            board.AddComponent<BillboardConstraint>();
            Host.Wait(0.1f);
            // After one 0.1 s wait the board's forward is (0, 0, −1), facing back toward the
            // camera at z = −10.
            Assert.Equal(new Vector3(0, 0, -1), board.transform.rotation * Vector3.forward);
        }
    }

    public class CameraTests_Marker : MonoBehaviour { }
}
