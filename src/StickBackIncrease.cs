/*
 * Grows a stick downward-anchored: while IncreaseState is set, its local y scale rises by
 * IncreaseSpeed per second and the parent's BoxCollider2D is matched to it. Increase starts
 * growth. Stop fires IEnd, halts growth and sound, and 0.2 s later asks the parent Stick to
 * rotate. Stop is called by the parent or on reaching AutoHight. Growth also ends at the texture
 * height divided by 100.
 */
using UnityEngine;

/// <summary>
/// 기존 스틱과 반대 방향으로 증가하는 스틱
/// </summary>
public class StickBackIncrease : MonoBehaviour, StickInterface
{

    public float IncreaseSpeed;
    bool IncreaseState;
    float IncreaseLenght;

    public bool EndState;

    public float AutoHight;

    public GameObject home;

	// Use this for initialization
	void Start () {
        // Width comes from the texture width at 100 pixels per unit; height starts at zero.
        transform.localScale = new Vector2(GetComponent<Renderer>().material.mainTexture.width / 100f, 0);
        if (home != null)
        {
            // Keeps home's x and sets its y to half its sprite height in units, with z at -1.
            home.transform.localPosition = Vector3.right * home.transform.localPosition.x + Vector3.up * (home.GetComponent<SpriteRenderer>().sprite.textureRect.height / 200) + Vector3.back;
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (IncreaseState)
        {
            IncreaseLenght += IncreaseSpeed * Time.deltaTime;
            float Start = transform.localScale.y;

            transform.localScale = new Vector2(transform.localScale.x, IncreaseLenght);
            float End = transform.localScale.y;

            // The position moves up by half the growth so the bottom edge stays put: from 1.0 to
            // 1.2 it moves up 0.1.
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + (End - Start) / 2, 0);

            GetComponent<Renderer>().material.mainTextureScale = new Vector2(1f, IncreaseLenght / (GetComponent<Renderer>().material.mainTexture.height / 100f));
            // Offset of 1 minus the ratio shows the top part of the texture. For a 400 px texture
            // (4 units) and length 1, the scale is 0.25 and the offset 0.75.
            GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0f, 1f - IncreaseLenght / (GetComponent<Renderer>().material.mainTexture.height / 100f));
            transform.parent.GetComponent<BoxCollider2D>().offset = new Vector2(transform.localPosition.x, transform.localPosition.y);
			transform.parent.GetComponent<BoxCollider2D>().size = new Vector2(transform.localScale.x, transform.localScale.y);

            // An AutoHight of 0 means manual mode. Reaching the target clears it, so Stop runs
            // once.
            if (AutoHight != 0f)
            {
                if (transform.localScale.y >= AutoHight)
                {
                    AutoHight = 0f;
                    Stop();
                }
            }


            // This only ends growth; it skips Stop, IEnd and the rotation.
            if (transform.localScale.y >= GetComponent<Renderer>().material.mainTexture.height / 100f)
            {
                IncreaseState = false;
            }
        }
	}

    public void Increase()
    {
        if(!IncreaseState)
        {
            IncreaseState = true;

			AudioSource source = GetComponent<AudioSource>();
			if(source.enabled)	GetComponent<AudioSource>().Play();
        }
    }

    public void Stop()
    {
        if (IEnd != null)
        {
            IEnd();
        }

        IncreaseState = false;
        GetComponent<AudioSource>().Stop();
        // The rotation runs 0.2 s after Stop, through the parent Stick.
        Invoke("rotate", 0.2f);
    }

    void rotate()
    {
        transform.parent.GetComponent<Stick>().rotate();
    }

    public void setHeight(float height)
    {
        AutoHight = height;
    }

    /// <summary>
    /// Callback that Stop invokes first, if one is set.
    /// </summary>
    public delegate void IncreaseEnd();
    public IncreaseEnd IEnd;
}
