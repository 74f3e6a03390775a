/*
 * Places water point effects at random horizontal positions. Play takes the first free target,
 * moves it to a random x inside the camera view, fires one of two animator triggers at random, and
 * reschedules itself after 0.5 to 4 seconds.
 */
using UnityEngine;

public class WaterPoint : MonoBehaviour {

    float _CameraWidth;
    public GameObject[] _Targets;

    void Start()
    {
        // This is half the visible width in world units: the orthographic size, which is half the
        // height, times width/height. For example, size 5 at 1920x1080 gives 5*1920/1080 ≈ 8.89.
        _CameraWidth = Camera.main.orthographicSize * Screen.width / Screen.height;
        Play();
    }


    public void Play()
    {
        GameObject _Target = FindTarget();
        if (_Target != null)
        {
            _Target.transform.position = new Vector3(Random.Range(_CameraWidth * -1, _CameraWidth), _Target.transform.position.y, _Target.transform.position.z);
            Animator waterPointAni = _Target.GetComponent<Animator>();
            if (Random.Range(0, 2) == 0)
            {
                waterPointAni.SetTrigger("Type1_Trigger");
            }
            else
            {
                waterPointAni.SetTrigger("Type2_Trigger");
            }
        }

        // Play is rescheduled even when no target is free, so it keeps polling.
        Invoke("Play", Random.Range(0.5f, 4f));
    }


    GameObject FindTarget()
    {
        for (int i = 0; i < _Targets.Length; i++)
        {
            // A target counts as free while its water_point_2 child is inactive. A missing child
            // makes FindChild return null, and this line then throws.
            if (!_Targets[i].transform.FindChild("water_point_2").gameObject.activeSelf)
            {
                return _Targets[i];
            }
        }

        return null;
    }
}
