using UnityEngine;

public class CameraFollowScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        float y = Camera.main.orthographicSize / Screen.width * Screen.height;
        Camera.main.orthographicSize = y;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
