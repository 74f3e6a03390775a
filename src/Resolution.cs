/*
 * Sizes the orthographic camera so the visible width is always 5.625 units, shifts it vertically
 * by aspect ratio, and adds an empty child object at the top edge of the view.
 */
using UnityEngine;

public class Resolution : MonoBehaviour {

    Camera _Camera;

    void Awake()
    {
        float width = 5.625f;

        _Camera = GetComponent<Camera>();

        // Visible width is 2 × size × aspect = 5.625. For example, 1080×1920 gives 5.625 × 1920 /
        // 1080 × 0.5 = 5.0, and at 9:16 the y position below is -0.8.
        _Camera.orthographicSize = width * Screen.height / Screen.width * 0.5f;

        _Camera.transform.position = new Vector3(_Camera.transform.position.x, ((float)Screen.width / (float)Screen.height - 0.5625f) * -3.7333f - 0.8f, _Camera.transform.position.z);

        // 코인 시작 위치
        float _temp = (Camera.main.transform.position.y + Camera.main.orthographicSize);

        GameObject _temp2 = new GameObject();
        _temp2.transform.position = new Vector3(-2.0f, _temp, 0.0f);
        _temp2.transform.SetParent(transform);
    }
}
