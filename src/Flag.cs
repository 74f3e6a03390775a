using UnityEngine;

/// <summary>
/// 스틱 시작 시 나타나는 낚싯줄과 미끼 클래스
/// 스틱이 길어짐에 따라 나타나는 낚싯줄, 미끼가 펼쳐지는 연출이나 
/// 실제 미끼가 나오지는 않음
/// </summary>
public class Flag : MonoBehaviour {

    private GameObject PirateStick;
    private BoxCollider2D PirateStickBox;
    private SpriteRenderer FlagSprite;

    private float FlagSize;

	// Use this for initialization
	void Start () {
        PirateStick = transform.parent.gameObject;
        PirateStickBox = PirateStick.GetComponent<BoxCollider2D>();
        FlagSprite = transform.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
        transform.localPosition = new Vector3(transform.localPosition.x, PirateStickBox.size.y - FlagSprite.sprite.textureRect.size.y/200, transform.localPosition.z);
        if (PirateStick.transform.eulerAngles.z == 0f || (PirateStick.transform.eulerAngles.z <= 360f &&
            PirateStick.transform.eulerAngles.z >= 350f))
        {
            FlagSize += Time.deltaTime * 5;
            FlagSize = Mathf.Clamp(FlagSize, 0f, 1f);
            transform.localScale = new Vector3(FlagSize, transform.localScale.y, transform.localScale.z);
        }else if(PirateStick.transform.eulerAngles.z <= 290f && PirateStick.transform.eulerAngles.z >= 270f)
        {
            FlagSize -= Time.deltaTime * 8;
            FlagSize = Mathf.Clamp(FlagSize, 0f, 1f);
            transform.localScale = new Vector3(FlagSize, transform.localScale.y, transform.localScale.z);
        }
	}
}
