/*
 * At Start, also in edit mode, sets the camera's orthographic size to standartSize minus width
 * divided by (height minus width). For example, 1080×1920 gives 15.6 − 1.29 ≈ 14.31.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Kostil : MonoBehaviour {

    private Camera _camera;
    public float standartSize = 15.6f; 

    // Use this for initialization
    void Start () {
        ReSize();	
	}

    private void ReSize()
    {
        if (_camera == null)
        {
            _camera = GetComponent<Camera>();
        }
            
        float OtkloneniePoShirine = Screen.height - Screen.width;
        float otravleniePoShirine = Screen.width / OtkloneniePoShirine;


        _camera.orthographicSize = standartSize - otravleniePoShirine;
    }
}
