using UnityEngine;
using DG.Tweening;

namespace CamProperties{
    /// <summary>
    /// Static camera helpers; every tween targets Camera.main, so a scene without a main-tagged
    /// camera fails here.
    /// </summary>
    public class CamSize : MonoBehaviour  {


        /// <summary>
        /// Stored by CamStartProperties and used as the return point when restart is true; until
        /// then they stay 0.
        /// </summary>
        public static float CamOrthoSize;
        public static float CamPosX;
        public static float CamPosY;

/// <summary>
        /// Установка стартовой позиции камер
        /// </summary>
        /// <param name="cam"></param>
        public static void CamStartProperties(Camera cam){
            CamOrthoSize = cam.orthographicSize;
            CamPosX = cam.transform.position.x;
            CamPosY = cam.transform.position.y;
        }

        /// <summary>
        /// Изменение позиции камеры (Вызывается через Start или Update). <typeparam name="T">Принимает скрипт и его параметры</typeparam> <param name="OrthoSizeCam">Позиция камеры после анимаций</param> <param name="TimeTween">Врмемя анимации</param> 
        /// </summary>
        public static void CamProperties<T>(float OrthoSizeCam, float TimeTween) where T : MonoBehaviour{
            // T is never used; only the zoom tweens.
            Camera.main.DOOrthoSize(OrthoSizeCam, TimeTween);
        }

        /// <summary>
        /// Изменение позиции камеры через Start и Update 
        /// </summary>
        /// <param name="OrthoSizeCam">Позиция камеры после анимаций</param>
        /// <param name="TimeTween">Врмемя анимации</param> 
        /// <param name="Position">Позиция, на которую смещается камера</param>
        /// <param name="Coordinat">Передается ось фигуры</param>
        internal static void CamProperties(float Position, float OrthoSizeCam, Pos Coordinat, float TimeTween){
            // A Pos value other than X or Y moves nothing, but the zoom below still runs.
            if(Coordinat == Pos.X){
                Camera.main.transform.DOMoveX(Position, TimeTween, false);
            }
            else if(Coordinat == Pos.Y){
                Camera.main.transform.DOMoveY(Position, TimeTween, false);
            }
            Camera.main.DOOrthoSize(OrthoSizeCam, TimeTween);
        }

        /// <summary>
        /// Перемещает камеру к указанной позиции (Вызвается Start или Update)
        /// </summary>
        /// <param name="Position">Позиция для перемещения</param>
        /// <param name="Coordinat">Выбор оси</param>
        /// <param name="TimeTween">Время анимации</param>
        public static void CamProperties(float Position, Pos Coordinat, float TimeTween){
            if(Coordinat == Pos.X){
                Camera.main.transform.DOMoveX(Position, TimeTween, false);
            }
            else if(Coordinat == Pos.Y){
                Camera.main.transform.DOMoveY(Position, TimeTween, false);
            }
        }

        /// <summary>
        /// Перемещает и приближает камеру через вызов метода
        /// </summary>
        /// <param name="PosXCam">Позиция по Х</param>
        /// <param name="PosYCam">Позиция по У</param>
        /// <param name="TimeTween">Время анимации</param>
        /// <param name="restart">Параметр вызова возврата к исходной позиции</param>
        /// <param name="DelayCall">Задержка выполения метода</param>
        public static void CamProperties(float PosXCam, float PosYCam, float TimeTween, bool restart, float DelayCall){
            // Passing true ignores timeScale, so the delay still runs while the game is paused
            // through timeScale.
            DOVirtual.DelayedCall(DelayCall, () => { 
                if(restart == true){
                    // The one-second return tweens run first; the tweens below wait for them.
                    Camera.main.transform.DOMoveX(CamPosX, 1f, false);
                    Camera.main.transform.DOMoveY(CamPosY, 1f, false);
                }
                Camera.main.transform.DOMoveX(PosXCam, TimeTween, false).SetDelay(restart ? 1f : 0f);
                Camera.main.transform.DOMoveY(PosYCam, TimeTween ,false).SetDelay(restart ? 1f : 0f);
            },true);
        }

        /// <summary>
        /// Перемещает и приближает камеру через вызов метода
        /// </summary>
        /// <param name="PosXCam">Позиция по Х</param>
        /// <param name="PosYCam">Позиция по У</param>
        /// <param name="OrthoSizeCam">Смена размера камеры</param>
        /// <param name="TimeTween">Время анимации</param>
        /// <param name="restart">Параметр вызова возврата к исходной позиции</param>
        /// <param name="DelayCall">Задержка выполения метода</param>
        public static void CamProperties(float PosXCam, float PosYCam, float OrthoSizeCam, float TimeTween = 1f, bool restart = false, float DelayCall = 0f){
            DOVirtual.DelayedCall(DelayCall, () => { 
                if(restart == true){
                    Camera.main.DOOrthoSize(CamOrthoSize, 1f);
                    Camera.main.transform.DOMoveX(CamPosX, 1f, false);
                    Camera.main.transform.DOMoveY(CamPosY, 1f, false);
                }
                Camera.main.DOOrthoSize(OrthoSizeCam, TimeTween).SetDelay(restart ? 1f : 0f);
                Camera.main.transform.DOMoveX(PosXCam, TimeTween, false).SetDelay(restart ? 1f : 0f);
                Camera.main.transform.DOMoveY(PosYCam, TimeTween ,false).SetDelay(restart ? 1f : 0f);
            },true);
        }
    }
}
