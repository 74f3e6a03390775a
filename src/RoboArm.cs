/*
 * Draws a robot arm as a two-point line from _ArmStartPoint to _ArmEndPoint, refreshed every frame
 * at this object's own z.
 */
using UnityEngine;

public class RoboArm : MonoBehaviour
{
    public GameObject _ArmEndPoint;
    public GameObject _ArmStartPoint;

    private LineRenderer _ArmRenderer;

    void Start()
    {
        _ArmRenderer = GetComponent<LineRenderer>();
        // The width matches the texture height at 100 pixels per unit; for example, 32 pixels
        // gives 0.32.
        _ArmRenderer.widthMultiplier = _ArmRenderer.material.mainTexture.height / 100f;
    }

    void Update()
    {
        _ArmRenderer.SetPositions(new Vector3[] {
            new Vector3(_ArmStartPoint.transform.position.x,_ArmStartPoint.transform.position.y,transform.position.z),
            new Vector3(_ArmEndPoint.transform.position.x,_ArmEndPoint.transform.position.y,transform.position.z)});
    }
}
