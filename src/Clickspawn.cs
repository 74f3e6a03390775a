/*
 * Spawns a Brick at the cursor on each left click, giving it a random width and a mass that
 * follows its size.
 */
using UnityEngine;

public class Clickspawn : MonoBehaviour
{

    public GameObject Brick;
    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Adding 10 to z gives ScreenToWorldPoint a depth of 10 units in front of the camera.
            GameObject temp = (GameObject)Instantiate(Brick, Camera.main.ScreenToWorldPoint(Input.mousePosition + new Vector3(0, 0, 10)), Brick.transform.rotation);
            temp.transform.Rotate(0f, 0f, Random.Range(0, 0));
            temp.transform.localScale = new Vector3(Random.Range(1f, 2f), 0.6f, 1f) * 0.4f;
            // Mass is 5 times width times height. Scale x runs from 0.4 to 0.8 and y is 0.24, so
            // an x of 0.6 gives 0.6*0.24*5 = 0.72. Brick must carry a Rigidbody2D, or this throws
            // NullReferenceException.
            temp.GetComponent<Rigidbody2D>().mass = temp.transform.localScale.x * temp.transform.localScale.y * 5f;
        }
    }


}
