/*
 * Grows a stick upward with a top sprite riding on its tip. Each frame while IncreaseState is set,
 * the shaft's local y scale rises by IncreaseSpeed per second. The shaft moves up by half the
 * growth, the texture is rescaled, and the parent's BoxCollider2D and the top sprite are moved to
 * match. Increase starts growth. Stop fires IEnd, halts growth and sound, and 0.2 s later asks the
 * parent Stick to rotate.
 */
using UnityEngine;

/// <summary>
/// 스틱 증가
/// </summary>
public class StickIncrease : MonoBehaviour, StickInterface
{

    public float IncreaseSpeed;
    bool IncreaseState;
    float IncreaseLenght;

    public bool EndState;

    public float AutoHight;

    public GameObject top;

    BoxCollider2D StickBox;
    Renderer StickRenderer;

    SpriteRenderer TopSprite;

	// Use this for initialization
	void Start () {
        // Width comes from the texture width at 100 pixels per unit; height starts at zero.
        transform.localScale = new Vector2(GetComponent<Renderer>().material.mainTexture.width / 100f, 0);
        // Update uses these cached references every frame, so Start must run before growth begins.
        StickBox = transform.parent.GetComponent<BoxCollider2D>();
        StickRenderer = GetComponent<Renderer>();
        TopSprite = top.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame

	void Update ()
	{
        if (IncreaseState)
        {
            IncreaseLenght += IncreaseSpeed * Time.deltaTime;
            float Start = transform.localScale.y;

            transform.localScale = new Vector2(transform.localScale.x, IncreaseLenght);
            float End = transform.localScale.y;

            // Shifts the centre up by half the growth so the base stays in place.
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + (End - Start) / 2, 0);

            // Scale only, with no offset, so the bottom part of the texture shows as the shaft
            // lengthens.
            StickRenderer.material.mainTextureScale = new Vector2(1f, IncreaseLenght / (StickRenderer.material.mainTexture.height / 100f));
           
            // At 100 pixels per unit, height/200 is half the top sprite and height/100 all of it.
            // So the collider spans the shaft plus the top sprite, centred between them.
            StickBox.offset = new Vector2(transform.localPosition.x, transform.localPosition.y + TopSprite.sprite.textureRect.height / 200);
            StickBox.size = new Vector2(transform.localScale.x, transform.localScale.y + TopSprite.sprite.textureRect.height / 100);

            // The top sits at the shaft's height plus half its own: shaft 2 units and a 50 px top
            // give y 2.25.
            top.transform.localPosition = Vector2.right * top.transform.localPosition.x + Vector2.up * (transform.localScale.y + TopSprite.sprite.textureRect.height / 200);

            if (AutoHight != 0f)
            {
                // Snaps exactly to AutoHight, dropping the last frame's overshoot. AutoHight 3
                // reached at 3.04 gives scale 3 and y 1.5, which takes the shaft base to be at
                // local y 0.
                if (transform.localScale.y >= AutoHight)
                {
                    transform.localScale = new Vector2(transform.localScale.x, AutoHight);
                    transform.localPosition = new Vector3(transform.localPosition.x, transform.localScale.y * 0.5f, 0);
                    
                    StickRenderer.material.mainTextureScale = new Vector2(1f, AutoHight / (StickRenderer.material.mainTexture.height / 100f));

					StickBox.offset = new Vector2(transform.localPosition.x, transform.localPosition.y + TopSprite.sprite.textureRect.height / 200);
					StickBox.size = new Vector2(transform.localScale.x, transform.localScale.y + TopSprite.sprite.textureRect.height / 100);
					
					top.transform.localPosition = Vector2.right * top.transform.localPosition.x + Vector2.up * (transform.localScale.y + TopSprite.sprite.textureRect.height / 200);
                    // Cleared before Stop so the target cannot trigger Stop again on a later
                    // frame.
                    AutoHight = 0f;
                    Stop();
                }
            }

            // The cap is the texture height in units. It only ends growth, without IEnd or
            // rotation.
            if (transform.localScale.y >= GetComponent<Renderer>().material.mainTexture.height / 100f)
            {
                IncreaseState = false;
            }
        }
	}

    public void Increase()
    {
        // The guard keeps a repeat call from restarting the sound mid-growth.
        if (!IncreaseState)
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
        Invoke("rotate",0.2f);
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
