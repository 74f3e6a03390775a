/*
 * Snow trail that grows behind the wizard. run pins it near the top of a ground block, and each
 * frame Update stretches its width to the wizard's local x while keeping its left edge fixed and
 * tiling the texture. Growth ends when the width reaches one texture width or stop is called.
 */
using UnityEngine;

public class Snow : MonoBehaviour
{
    public GameObject _wizard;
    private bool Trigger = false;

    public float IncreaseLenght = 0f;


    void Start()
    {

        transform.localScale = new Vector2(0f, this.GetComponent<Renderer>().material.mainTexture.height / 100f);

    }

    void Update()
    {
        if (Trigger == true)
        {
            IncreaseLenght = _wizard.transform.localPosition.x;
            float beforeScale = transform.localScale.x;
            transform.localScale = new Vector2(IncreaseLenght, transform.localScale.y);
            float now = transform.localScale.x;
            // Scaling grows about the centre, so shifting by half the growth keeps the left edge
            // in place. For example, growing from 1.0 to 1.4 moves the centre 0.2 to the right.
            transform.position = new Vector3(transform.position.x + (now - beforeScale) / 2f, transform.position.y, -3f);
            // Tiling equals the width over the texture width in units, so the texture repeats
            // instead of stretching.
            GetComponent<Renderer>().material.mainTextureScale = new Vector2(IncreaseLenght / (GetComponent<Renderer>().material.mainTexture.width / 100f), 1);

            if (transform.localScale.x >= this.GetComponent<Renderer>().material.mainTexture.width / 100f)
            {
                Trigger = false;
            }
        }
    }

    public void run(GameObject target, GameObject ground)
    {
        _wizard = target;
        transform.parent = ground.transform;
        // Half the sprite's texture height in units, less 0.045, places the trail just under the
        // block's top edge.
        transform.localPosition = Vector3.zero + (Vector3.up * (ground.GetComponent<SpriteRenderer>().sprite.texture.height / 200f - 0.045f));
        Trigger = true;
    }

    public void stop()
    {
        Trigger = false;
    }

}
