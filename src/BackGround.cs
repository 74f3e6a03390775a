/*
 * Scrolls a background sprite to the left while running, and when stopped checks whether it has
 * moved fully past the left edge. If so, it jumps to the right of its partner tile and the two
 * swap their _P and _C name suffixes. The partner is found among the parent's children by
 * replacing _P with _C in this object's name.
 */
using UnityEngine;

/// <summary>
/// 배경의 원리
/// </summary>
public class BackGround : MonoBehaviour {

    bool trigger = false;

    public SpriteRenderer rend;

    private float hight;
    private float width;

    public float Speed = 1.0f;

	void Start ()
    {
        rend = GetComponent<SpriteRenderer>();

        // Visible world height and width of the main camera, used by endCheck.
        hight = 2f * Camera.main.orthographicSize;
        width = hight * Camera.main.aspect;
    }
	
	void Update ()
    {
        if (trigger)
        {
            transform.position += Vector3.left * Time.deltaTime * Speed;
        }
	}

    // 성공
    public void run()
    {
        trigger = true;
    }

    // 성공
    public void stop()
    {
        trigger = false;

        endCheck();
    }

    /// <summary>
    /// Only stop() calls this, so the wrap is checked when movement halts, not every frame. Sprite
    /// pixels are divided by 100 to get units. For example, width 5.625 and a 1125-pixel sprite
    /// give a threshold of -(5.625 + 11.25) / 2 = -8.4375.
    /// </summary>
    public void endCheck()
    {
        // 틈새가 보이니까 [(-(defWidth / 2)) - (sprRect.width/2)]의 2배만큼 밀어주면 됨
        if (transform.position.x < (width + rend.sprite.rect.width / 100.0f) / -2.0f )
        {
            // 부모 밑에 있는 본인의 이름을 뺀 상대의 개체
            Transform Other = transform.parent.FindChild(this.name.Replace("_P", "_C"));

            // The tile is placed so its left edge meets the partner's right edge: the partner's
            // position plus half of each sprite's width (pixels / 200).
            BackGround OtherBack = Other.GetComponent<BackGround>();
            
            // 이동만큼 본인의 이미지가 넓이만큼
            transform.position = Other.position + Vector3.right * (OtherBack.rend.sprite.rect.width / 200.0f) + Vector3.right * (rend.sprite.rect.width / 200.0f);
            
            // This tile becomes _C and the partner becomes _P. The partner's name is built from
            // the already renamed one, so both keep the same base.
            this.name = this.name.Remove(this.name.Length - 2, 2) + "_C";
            Other.name = this.name.Remove(this.name.Length - 2, 2) + "_P";
        }
    }
}
