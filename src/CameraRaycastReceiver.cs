using UnityEngine;
using UnityEngine.EventSystems;

public class CameraRaycastReceiver : MonoBehaviour, IPointerClickHandler
{
    public Camera thisCamera;

    // Use this for initialization
    void Awake () {
    }

    // Use this for initialization
    void Start () {
    }
    
    // Update is called once per frame
    void Update () {
	}

    /// <summary>
    /// Clicks are ignored while a story plays or once the last line is killed; the press position,
    /// not the release, is converted through this camera.
    /// </summary>
    public void OnPointerClick(PointerEventData data)
    {
        if (Story.NowPlaying || SceneManager.singleTon.lastLineIsKilled)
            return;
        
        SceneManager.singleTon.ReceiveClick(thisCamera.ScreenToWorldPoint(data.pressPosition));
    }
}
