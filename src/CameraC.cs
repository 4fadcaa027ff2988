using UnityEngine;
using DG.Tweening;

/// <summary>
/// Moves the scene camera between the game view and the fixed views used by the UI panels
/// (close-up, showroom car near and far, new station), and switches the canvas render mode.
/// </summary>
public class CameraC : MonoBehaviour
{
    public Camera cam;
    public CameraMove cameramove;
    public Canvas canvas;
    public Transform closeUp;
    public Transform carNear;
    public Transform carFar;
    public Transform newStation;

    /// <summary>
    /// 0: the camera follows the train again. 1: the camera stops following and sits at the
    /// close-up point for the UI panels.
    /// </summary>
    public void ChangeCameraState(int s)
    {
        switch (s)
        {
            case 0:
                cameramove.SetMoving(true);
                break;
            case 1:
                cameramove.SetMoving(false);
                cam.transform.position = closeUp.position;
                break;
        }
    }

    public void CanvasMode0()
    {
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;
    }

    public void CanvasMode1()
    {
        // In camera space the canvas is drawn by this camera, in front of the 3D models.
        canvas.renderMode = RenderMode.ScreenSpaceCamera;
        canvas.worldCamera = cam;
    }

    public void CameraCloserCarModel()
    {
        cameramove.SetMoving(false);
        DOTween.To(() => cam.transform.position, x => cam.transform.position = x, carNear.position, 0.5f);
    }

    public void CameraFarCarModel()
    {
        cameramove.SetMoving(false);
        Tweener t = DOTween.To(() => cam.transform.position, x => cam.transform.position = x, carFar.position, 0.5f);
        // Following resumes only once the camera has pulled back.
        t.OnComplete(() => cameramove.SetMoving(true));
    }

    public void ToNewStation()
    {
        cameramove.SetMoving(false);
        cam.transform.position = newStation.position;
    }
}
